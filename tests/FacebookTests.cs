using System;
using System.Collections;
using System.IO;
using CyteraMobile.CoreUnitySystems;
using Facebook.Unity;
using GARVETEC;
using UnityEngine;
using Xunit;

public class FacebookTests : CaptureTest
{
	private readonly F84Facebook m_facebook = F84Facebook.Instance;

	public FacebookTests()
	{
		FB.Clear();
		FB.UserNames["1001"] = "Alice";
		FB.UserNames["1002"] = "Bob";
		FB.Friends["1001"] = new[] { "1002" };
		FB.Friends["1002"] = new[] { "1001" };
		FB.DeviceUserId = "1001";
	}

	private static void SwitchUser(string userId)
	{
		AccessToken.CurrentAccessToken = null;
		FB.DeviceUserId = userId;
	}

	[Fact]
	public void GiftsAreAskedForAnsweredAndDeleted()
	{
		int retrieved = 0, logins = 0;
		F84Facebook.OnAppRequestsRetrieved += () => retrieved++;
		F84Facebook.OnLoginSuccess += () => logins++;
		// Before Init, neither call logs in.
		m_facebook.ShowGiftDialog();
		m_facebook.GetGifts();
		Assert.False(FB.IsLoggedIn);

		m_facebook.Init();
		// After Init, the gift dialog logs in once and reports a hash of the user id to analytics.
		m_facebook.ShowGiftDialog();
		Assert.Equal(1, logins);
		Assert.Contains("Log: Analytics user info: " + EncryptionHelper.GenerateHash("1001") + " from fb", m_debug);

		SwitchUser("1002");
		// As 1002, the single request is an ask from Alice. Answering it calls the success action.
		m_facebook.GetGifts();
		Assert.Equal(1, retrieved);
		F84FacebookAppRequest ask = Assert.Single(m_facebook.AppRequests);
		Assert.Equal(OGActionType.ASKFOR, ask.ActionType);
		Assert.Equal("Alice", ask.FromName);
		bool sent = false;
		m_facebook.SendAppRequestResponse(ask, () => sent = true, null);
		Assert.True(sent);

		SwitchUser("1001");
		// Back as 1001, the answer arrives as a SEND from 1002. Once deleted, it does not come
		// back.
		m_facebook.GetGifts();
		F84FacebookAppRequest gift = Assert.Single(m_facebook.AppRequests);
		Assert.Equal(OGActionType.SEND, gift.ActionType);
		Assert.Equal("1002", gift.FromId);
		bool deleted = false;
		m_facebook.DeleteAppRequest(gift, () => deleted = true);
		Assert.True(deleted);
		m_facebook.GetGifts();
		Assert.Empty(m_facebook.AppRequests);
	}

	[Fact]
	public void ProfilePictureIsDownloadedFromTheGraphUrlThenCached()
	{
		// With width, height and the flag, the query gains those parameters. With the defaults, it
		// is just the picture path.
		Assert.Equal("/123/picture?g&width=100&height=100&redirect=false", m_facebook.GetPictureQuery("123", 100, 100, null, true));
		Assert.Equal("/123/picture", m_facebook.GetPictureQuery("123"));
		FB.PictureUrls["1002"] = new Uri(Path.Combine(AppContext.BaseDirectory, "Resources", "Images", "blank.png")).AbsoluteUri;
		m_facebook.Init();
		m_facebook.Login(null);

		Texture first = null, second = null;
		m_facebook.GetProfilePictureForFriend("1002", t => first = t);
		// The download finishes on the next frame. The second request returns the cached texture
		// at once, with no frame.
		Engine.Frame();
		Assert.Equal(4, first.width);
		m_facebook.GetProfilePictureForFriend("1002", t => second = t);
		Assert.Same(first, second);
	}

	[Fact]
	public void AppRequestWithoutActionTypeIsASendAndWithoutFromHasNoNames()
	{
		F84FacebookAppRequest request = F84FacebookAppRequest.CreateFromHashtable(new Hashtable { { "id", "7_1" } });
		Assert.Equal(OGActionType.SEND, request.ActionType);
		Assert.Equal(string.Empty, request.FromName);
		Assert.Equal(string.Empty, request.FromId);
	}

	[Fact]
	public void AFailedGraphAnswerLeavesNoRequestsAndStillRaisesTheEvent()
	{
		int retrieved = 0;
		F84Facebook.OnAppRequestsRetrieved += () => retrieved++;
		SwitchUser("9999");
		m_facebook.Init();
		m_facebook.GetGifts();
		Assert.Empty(m_facebook.AppRequests);
		Assert.Equal(1, retrieved);
	}
}
