/*
 * Wraps the Facebook Unity SDK for a gifting flow: a singleton created on first use sets up the
 * SDK, logs in with publish permission, sends gift and ask-for app requests, fetches incoming
 * requests, deletes them and loads friends' profile pictures. Entry points that need a session
 * return early when FB is not initialized, then either act at once or pass the action to Login so
 * it runs after sign-in. Fetched requests become F84FacebookAppRequest objects, announced through
 * the static OnAppRequestsRetrieved event. Pictures are cached per friend id.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using CyteraMobile.CoreUnitySystems;
using Cytera.MobileNetwork;

namespace GARVETEC
{
    public class F84Facebook : MonoBehaviour
    {
        /// <summary>
        /// Null until the first retrieval callback runs, and each callback replaces the list rather
        /// than appending to it.
        /// </summary>
        public List<F84FacebookAppRequest> AppRequests { get { return m_appRequests; } }
        private List<F84FacebookAppRequest> m_appRequests;
        /// <summary>
        /// Set just before the Graph call and cleared at the start of its callback, so overlapping
        /// fetches are not started.
        /// </summary>
        private bool m_retrievingAppRequests;

        /// <summary>
        /// Filled by GetProfilePictureForFriend and never cleared here, so textures live as long as
        /// this object.
        /// </summary>
        private Dictionary<string, Texture> m_friendTextures = new Dictionary<string, Texture>();

        public delegate void F84FacebookHandler();
        public static event F84FacebookHandler OnAppRequestsRetrieved;
        public static event F84FacebookHandler OnLoginSuccess;


        private static F84Facebook s_instance;
        /// <summary>
        /// The first access creates a GameObject carrying this component and marks it
        /// DontDestroyOnLoad, so later scenes reuse the same instance.
        /// </summary>
        public static F84Facebook Instance
        {
            get
            {
                if (s_instance == null)
                {
                    var parentObj = new GameObject("F84Facebook");
                    s_instance = parentObj.AddComponent<F84Facebook>();
                    DontDestroyOnLoad(parentObj);
                }
                return s_instance;
            }
        }

        private static string HONEYCOMB_OBJECT_ID = "YOUR_OG_OBJECT_ID";

        /// <summary>
        /// Empty string when there is no access token, for example before any login.
        /// </summary>
        public static string UserID
        {
            get
            {
                if (AccessToken.CurrentAccessToken != null)
                {
                    return AccessToken.CurrentAccessToken.UserId;
                }
                return string.Empty;
            }
        }
        
        public void Init()
        {
            FB.Init(() =>
                    {
                        Debug.Log("FBInit is called with appID:" + FB.AppId);
                    });
        }

        public void Login(Action onSuccess)
        {
            FB.LogInWithPublishPermissions(new List<string>() { "publish_actions" }, result =>
        	                               {
            	// A failed or cancelled login falls through silently, and neither the callback nor
            	// OnLoginSuccess fires.
            	if (FB.IsLoggedIn)
                {
            		// The user id is hashed before it is passed to analytics.
            		string hashStr = EncryptionHelper.GenerateHash(F84Facebook.UserID);
            		AnalyticsManager.LogUserInfo(hashStr, "fb");
                    // The direct callback runs before the static event's subscribers.
                    if( onSuccess != null )
                    {
            		    onSuccess();
                    }
                    if (OnLoginSuccess != null)
                    {
                        OnLoginSuccess();
                    }
            	}
        	});
        }

        /// <summary>
        /// Does nothing until FB is initialized; when logged out, the ask-for dialog opens only
        /// after a successful login.
        /// </summary>
        public void ShowGiftDialog()
        {
            if(!FB.IsInitialized)
            {
                return;
            }

            if(FB.IsLoggedIn)
            {
                SendAppRequest();
            }
            else
            {
                Login(SendAppRequest);
            }
        }

        /// <summary>
        /// Answers a received request with a SEND-type request addressed only to its sender; onFail
        /// covers both a Graph error and a cancelled dialog.
        /// </summary>
        public void SendAppRequestResponse(F84FacebookAppRequest appRequest, Action onSuccess, Action onFail)
        {
            FB.AppRequest(Strings.Get("GIFT_FACEBOOK_SEND_MESSAGE"), OGActionType.SEND, HONEYCOMB_OBJECT_ID, new string[] { appRequest.FromId }, string.Empty, string.Empty,
                          result =>
                          {
                              Debug.Log (result.RawResult);

                              if (result.Error != null || result.Cancelled) 
                              {
                                  if( onFail != null )
                                  {
                                      onFail();
                                  }
                              } 
                              else 
                              {
                                  if( onSuccess != null )
                                  {
                                      onSuccess();
                                  }
                              }
                          }
            );
        }

        /// <summary>
        /// Opens the ask-for dialog with no preset recipients; the result is only logged, so
        /// callers get no success signal.
        /// </summary>
        private void SendAppRequest()
        {
            FB.AppRequest(Strings.Get("GIFT_FACEBOOK_REQUEST_MESSAGE"), OGActionType.ASKFOR, HONEYCOMB_OBJECT_ID, null, null, null, null, null,
                      result =>
                      {
                          Debug.Log(result.RawResult);
                      }
            );
        }

        public void GetGifts()
        {
            if(!FB.IsInitialized)
            {
                return;
            }
            

            if(FB.IsLoggedIn)
            {
                RetrieveAppRequests();
            }
            else
            {
                Login(RetrieveAppRequests);
            }
        }

        private void RetrieveAppRequests()
        {
            // Returns at once while a fetch is in flight, so repeated GetGifts calls produce a
            // single Graph call.
            if(m_retrievingAppRequests)
            {
                return;
            }

            m_retrievingAppRequests = true;
            
            FB.API("me/apprequests?fields=action_type,from", 
                   HttpMethod.GET, 
                   OnRetrieveAppRequestsCallback);
        }

        /// <summary>
        /// Builds the list from the "data" array of the raw JSON. If decoding fails or the array is
        /// missing, the list stays empty but the event still fires, so listeners always find a
        /// non-null AppRequests.
        /// </summary>
        private void OnRetrieveAppRequestsCallback(IGraphResult result) 
        {
            Debug.Log("OnRetrieveGiftsCallback");  

            // A fresh list each time, so entries from an earlier fetch do not linger.
            m_appRequests = new List<F84FacebookAppRequest>();
            m_retrievingAppRequests = false;

            Hashtable jsonData = (Hashtable)MiniJSON.jsonDecode(result.RawResult); 

            ArrayList profile_list = jsonData != null ? (ArrayList)jsonData["data"] : null;
            
            if (profile_list != null)
            {
                for(int i = 0, count = profile_list.Count; i < count; i++) 
                {
                    Hashtable currentProfile = (Hashtable)profile_list[i];
                    Debug.Log (currentProfile["action_type"]);
                    Debug.Log (currentProfile["id"]);
                    // Each entry must carry an "id", since CreateFromHashtable calls ToString on
                    // it.
                    m_appRequests.Add(F84FacebookAppRequest.CreateFromHashtable(currentProfile));
                }
            }
            
            Debug.Log(result.RawResult);  

            if(OnAppRequestsRetrieved != null)
            {
                OnAppRequestsRetrieved();
            }
        } 

        /// <summary>
        /// Deletes by the request's Graph id; onSuccess runs only when the call was not cancelled
        /// and Error is null or empty, and nothing is reported otherwise.
        /// </summary>
        public void DeleteAppRequest(F84FacebookAppRequest appRequest, Action onSuccess)
        {
            FB.API(appRequest.Id, HttpMethod.DELETE, result => 
                   {
                       if (!result.Cancelled) 
                       {
                           if (result.Error == null || result.Error.Length == 0) 
                           {
                               if( onSuccess != null )
                               {
                                   onSuccess();
                               }
                           } 
                       }
                   });
        }

        /// <summary>
        /// A cached texture is returned synchronously. Otherwise the callback runs later, after the
        /// Graph lookup and the image download, and not at all if the lookup reports an error or
        /// the download fails.
        /// </summary>
        public void GetProfilePictureForFriend(string friendId, Action<Texture> callback)
        {
            if(m_friendTextures.ContainsKey(friendId))
            {
                callback(m_friendTextures[friendId]);
            }
            else
            {
                // Asks for a 100x100 picture with redirect=false, so the response is JSON holding
                // the image URL under data.url rather than the image bytes.
                FB.API(GetPictureQuery(friendId, 100, 100, null, true),
                       HttpMethod.GET,
                       result => {
                           if(result.Error != null)
                           {
                               return; 
                           }

                           Hashtable jsonData = (Hashtable)MiniJSON.jsonDecode (result.RawResult);
                           Hashtable data = (Hashtable)jsonData["data"];
                           
                           LoadImgFromURL(data["url"].ToString(), obj => 
                                          {
                               // Checked again because two lookups for the same friend can both
                               // finish; the first texture stored is kept, while each caller still
                               // receives its own download.
                               if(!m_friendTextures.ContainsKey(friendId))
                               {
                                   m_friendTextures.Add(friendId, obj);
                               }
                               
                               callback(obj);
                           });
                       });
            }
        }

        /// <summary>
        /// Each supplied option appends an "&amp;name=value" pair, e.g. ("42", 100, 100, null,
        /// true) gives "/42/picture?g&amp;width=100&amp;height=100&amp;redirect=false"; with no
        /// options the result is just "/42/picture".
        /// </summary>
        public string GetPictureQuery(string facebookID, int? width = null, int? height = null, string type = null, bool onlyURL = false)
            {
                string query = string.Format("/{0}/picture", facebookID);
                
                string qParams = (width != null ? "&width=" + width : "");
                qParams += (height != null ? "&height=" + height : "");
                qParams += (type != null ? "&type=" + type : "");
                qParams += (onlyURL ? "&redirect=false" : "");
                
                if (qParams != "") query += ("?g" + qParams);
                
                return query;
            }
        
        /// <summary>
        /// The download runs as a coroutine on this component, so its GameObject must be active.
        /// </summary>
        public void LoadImgFromURL(string imgURL, Action<Texture> callback) 
        {
            StartCoroutine(LoadImgEnumerator(imgURL, callback));
        }
        
        /// <summary>
        /// Yielding the WWW object suspends until the download ends; on error the message is logged
        /// and the callback is skipped.
        /// </summary>
        public IEnumerator LoadImgEnumerator(string imgURL, Action<Texture> callback) 
        {
            WWW www = new WWW(imgURL);
            
            yield return www;
            
            if(www.error != null)
            {
                Debug.LogError(www.error);
                yield break;
            }
            
            callback(www.texture);
        }
    } 
}
