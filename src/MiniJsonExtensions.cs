/*
 * Extension-method shortcuts that hand Hashtables and string dictionaries to MiniJSON for encoding
 * and turn JSON text back into collections.
 */
using System.Collections;
using System.Collections.Generic;

public static class MiniJsonExtensions
{
	public static string toJson( this Hashtable obj )
	{
		return MiniJSON.jsonEncode( obj );
	}

	public static string toJson( this Dictionary<string,string> obj )
	{
		return MiniJSON.jsonEncode( obj );
	}

	public static ArrayList arrayListFromJson( this string json )
	{
		// The as cast yields null when the decoded value is not an ArrayList, such as a JSON
		// object.
		return MiniJSON.jsonDecode( json ) as ArrayList;
	}

	public static Hashtable hashtableFromJson( this string json )
	{
		// Likewise null when the text decodes to something other than a Hashtable.
		return MiniJSON.jsonDecode( json ) as Hashtable;
	}
}
