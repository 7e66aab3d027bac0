// Stand-in for the Facebook SDK (Facebook.Unity), a sign-in and social service that cannot be had
// here. It keeps the app requests it is sent in memory and answers the Graph queries the game
// makes: "me/apprequests", DELETE of a request id and a user's picture. Who logs in on this
// device, the users' names, their friends and their pictures are the host's to set.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Facebook.Unity
{
	/// <summary>
	/// Every call here answers its callback before returning, building results from the static
	/// state the host sets.
	/// </summary>
	public enum OGActionType
	{
		SEND,
		ASKFOR
	}

	public enum HttpMethod
	{
		GET,
		DELETE
	}

	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public interface IResult
	{
		string RawResult { get; }
		string Error { get; }
		bool Cancelled { get; }
	}

	public interface IGraphResult : IResult {}
	public interface ILoginResult : IResult {}
	public interface IAppRequestResult : IResult {}

	internal class Result : IGraphResult, ILoginResult, IAppRequestResult
	{
		public string RawResult { get; set; }
		public string Error { get; set; }
		public bool Cancelled { get; set; }

		public static Result Failure(string error)
		{
			return new Result { Error = error, RawResult = MiniJSON.jsonEncode(new Hashtable { { "error", new Hashtable { { "message", error } } } }) };
		}
	}

	public class AccessToken
	{
		public AccessToken(string userId)
		{
			UserId = userId;
		}

		public static AccessToken CurrentAccessToken { get; set; }
		public string UserId { get; private set; }
	}

	public static class FB
	{
		private class SentRequest
		{
			public string Id;
			public string From;
			public string To;
			public OGActionType ActionType;
		}

		private static readonly List<SentRequest> s_requests = new List<SentRequest>();
		private static int s_nextRequestId = 1;

		public static string DeviceUserId { get; set; }
		public static Dictionary<string, string> UserNames { get; } = new Dictionary<string, string>();
		public static Dictionary<string, string[]> Friends { get; } = new Dictionary<string, string[]>();
		public static Dictionary<string, string> PictureUrls { get; } = new Dictionary<string, string>();

		/// <summary>
		/// A fixed string in this stub, where the real FB.AppId gives the app id the project is set
		/// up with.
		/// </summary>
		public static string AppId { get { return "FACEBOOK_APP_ID"; } }
		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		public static void Clear()
		{
			IsInitialized = false;
			AccessToken.CurrentAccessToken = null;
			DeviceUserId = null;
			UserNames.Clear();
			Friends.Clear();
			PictureUrls.Clear();
			s_requests.Clear();
		}

		public static void Init(Action onInitComplete)
		{
			IsInitialized = true;
			if (onInitComplete != null)
			{
				onInitComplete();
			}
		}

		/// <summary>
		/// Shows no login dialog and ignores the permissions: the login succeeds as DeviceUserId,
		/// or is cancelled when that is null.
		/// </summary>
		public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			Result result = new Result { Cancelled = DeviceUserId == null };
			if (!result.Cancelled)
			{
				AccessToken.CurrentAccessToken = new AccessToken(DeviceUserId);
				result.RawResult = MiniJSON.jsonEncode(new Hashtable { { "user_id", DeviceUserId } });
			}
			callback(result);
		}

		public static void AppRequest(string message, OGActionType actionType, string objectId, IEnumerable<string> to, string data, string title, FacebookDelegate<IAppRequestResult> callback)
		{
			if (!IsLoggedIn)
			{
				callback(Result.Failure("Not logged in"));
				return;
			}
			string from = AccessToken.CurrentAccessToken.UserId;
			string[] friends;
			IEnumerable<string> recipients = to ?? (Friends.TryGetValue(from, out friends) ? friends : new string[0]);
			string requestId = (s_nextRequestId++).ToString();
			ArrayList sentTo = new ArrayList();
			foreach (string recipient in recipients)
			{
				s_requests.Add(new SentRequest { Id = requestId + "_" + recipient, From = from, To = recipient, ActionType = actionType });
				sentTo.Add(recipient);
			}
			callback(new Result { RawResult = MiniJSON.jsonEncode(new Hashtable { { "request", requestId }, { "to", sentTo } }) });
		}

		public static void AppRequest(string message, OGActionType actionType, string objectId, IEnumerable<object> filters, IEnumerable<string> excludeIds, int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback)
		{
			// Filters, excluded ids and the recipient limit are dropped here, so the request goes
			// to every friend listed for the sender.
			AppRequest(message, actionType, objectId, null, data, title, callback);
		}

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
		{
			string me = IsLoggedIn ? AccessToken.CurrentAccessToken.UserId : null;
			if (me == null || !UserNames.ContainsKey(me))
			{
				callback(Result.Failure("Invalid OAuth access token."));
				return;
			}
			string path = query.Split('?')[0].Trim('/');
			if (method == HttpMethod.DELETE)
			{
				int removed = s_requests.RemoveAll(r => r.Id == path && r.To == me);
				callback(removed > 0 ? new Result { RawResult = "{\"success\":true}" } : Result.Failure("Unsupported delete request."));
			}
			else if (path == "me/apprequests")
			{
				ArrayList list = new ArrayList();
				foreach (SentRequest request in s_requests.FindAll(r => r.To == me))
				{
					Hashtable from = new Hashtable { { "id", request.From }, { "name", UserNames.ContainsKey(request.From) ? UserNames[request.From] : string.Empty } };
					list.Add(new Hashtable { { "id", request.Id }, { "action_type", request.ActionType.ToString().ToLower() }, { "from", from } });
				}
				callback(new Result { RawResult = MiniJSON.jsonEncode(new Hashtable { { "data", list } }) });
			}
			else if (path.EndsWith("/picture") && PictureUrls.ContainsKey(path.Split('/')[0]))
			{
				Hashtable picture = new Hashtable { { "url", PictureUrls[path.Split('/')[0]] } };
				callback(new Result { RawResult = MiniJSON.jsonEncode(new Hashtable { { "data", picture } }) });
			}
			else
			{
				callback(Result.Failure("Unknown path components: /" + path));
			}
		}
	}
}
