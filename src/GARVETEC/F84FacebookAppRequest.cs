/*
 * Holds one incoming Facebook app request as read-only values, built from a decoded Graph API JSON
 * entry by CreateFromHashtable.
 */
using UnityEngine;
using System.Collections;
using Facebook.Unity;

namespace GARVETEC
{
    public class F84FacebookAppRequest
    {
        public string Id { get { return m_id; } }
        public OGActionType ActionType { get { return m_actionType; } }
        public string FromName { get { return m_fromName; } }
        public string FromId { get { return m_fromId; } }

        private string m_id;
        private OGActionType m_actionType;
        private string m_fromName;
        private string m_fromId;
        
        public F84FacebookAppRequest(string id, OGActionType actionType, string fromName, string fromId)
        {
            m_id = id;
            m_actionType = actionType;
            m_fromName = fromName;
            m_fromId = fromId;
        }

        public static F84FacebookAppRequest CreateFromHashtable(Hashtable hashtable)
        {
            // A missing "id" key makes this ToString call throw.
            string id = hashtable["id"].ToString(); 

            // Defaults to SEND when action_type is absent; otherwise it is upper-cased so values
            // like "askfor" match OGActionType names, and Enum.Parse throws on an unknown value.
            OGActionType actionType = OGActionType.SEND;
            if(hashtable.ContainsKey("action_type"))
            {
                string type = hashtable["action_type"].ToString().ToUpper();
                actionType = (OGActionType)System.Enum.Parse(typeof(OGActionType), type);
            }

            string fromName = string.Empty;
            string fromId = string.Empty;
            // Without a "from" object both sender fields stay empty; when present, its "name" and
            // "id" are required.
            if( hashtable.ContainsKey("from") )
            {
                Hashtable from = (Hashtable)hashtable["from"];
                fromName = from["name"].ToString();
                fromId = from["id"].ToString();
            }

            return new F84FacebookAppRequest(id, actionType, fromName, fromId);
        }
    }
}
