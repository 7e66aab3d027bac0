using System.Collections.Generic;
using GARVETEC;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ComponentTests : EngineTest
{
	[Fact]
	public void FollowTransformKeepsTheOffsetFromItsTarget()
	{
		GameObject target = new GameObject("Target");
		GameObject followerObject;
		FollowTransform follower = Build<FollowTransform>("Follower", out followerObject);
		// The fields are set while the object is inactive, so they are in place before the
		// component starts.
		Engine.SetField(follower, "m_transform", target.transform);
		Engine.SetField(follower, "m_offset", new Vector3(0, 2, -5));
		followerObject.SetActive(true);

		target.transform.position = new Vector3(10, 0, 0);
		Engine.Frame();
		// The target at (10,0,0) plus the offset (0,2,-5) gives (10,2,-5).
		Assert.Equal(new Vector3(10, 2, -5), followerObject.transform.position);
	}

	[Fact]
	public void TransformLerpConstraintPlacesItselfBetweenAAndB()
	{
		GameObject a = new GameObject("A"), b = new GameObject("B");
		b.transform.position = new Vector3(10, 0, 0);
		TransformLerpConstraint constraint = new GameObject("C").AddComponent<TransformLerpConstraint>();
		constraint.TransformA = a.transform;
		constraint.TransformB = b.transform;
		constraint.Time = 0.25f;
		Engine.Frame();
		// Time 0.25 between (0,0,0) and (10,0,0) gives 2.5 on x.
		Assert.Equal(new Vector3(2.5f, 0, 0), constraint.transform.position);
	}

	[Fact]
	public void RawImageUVAnimationPlaysEveryCellOfTheSheetOnceALoop()
	{
		GameObject gameObject;
		RawImageUVAnimation animation = Build<RawImageUVAnimation>("Anim", out gameObject);
		// There are two columns, and the expected rects are a third high, so the sheet holds six
		// cells.
		Engine.SetField(animation, "m_horizontalSubdivisions", 2);
		RawImage image = gameObject.GetComponent<RawImage>();
		List<int> frames = new List<int>();
		List<Rect> rects = new List<Rect>();
		int loops = 0;
		animation.OnEnterFrame = frame => { frames.Add(frame); rects.Add(image.uvRect); };
		animation.OnLoopComplete += a => loops++;
		gameObject.SetActive(true);
		for (int i = 0; i < 6; i++)
		{
			// Six steps of 0.2 seconds give seven entered cells, running from 1 to 6 and back to
			// 1. The wrap counts one loop.
			Engine.Frame(0.2f);
		}

		float third = 1f / 3f;
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 1 }, frames);
		// Cell 1 is top left, with its rect starting at y 2/3. Each row down lowers y by a third,
		// and each column right adds 0.5 to x.
		Assert.Equal(new[] {
			new Rect(0f, 2 * third, 0.5f, third), new Rect(0.5f, 2 * third, 0.5f, third),
			new Rect(0f, third, 0.5f, third), new Rect(0.5f, third, 0.5f, third),
			new Rect(0f, 0f, 0.5f, third), new Rect(0.5f, 0f, 0.5f, third),
			new Rect(0f, 2 * third, 0.5f, third) }, rects);
		Assert.Equal(1, loops);
	}

	[Fact]
	public void RecordChildrenAnimationWritesEachTakesCurves()
	{
		GameObject parent;
		RecordChildrenAnimation recorder = Build<RecordChildrenAnimation>("Rig", out parent);
		GameObject child = new GameObject("Arm");
		child.transform.SetParent(parent.transform);
		AnimationClip clip = new AnimationClip();
		Engine.SetField(recorder, "m_animationClip", clip);
		parent.SetActive(true);
		Engine.Frame(0.5f);

		for (int take = 1; take <= 2; take++)
		{
			// Each take's keys start at time 0: the first frame after StartRecording is keyed at 0
			// and the next at 0.5.
			recorder.StartRecording();
			child.transform.localPosition = new Vector3(take, 0, 0);
			Engine.Frame(0.5f);
			child.transform.localPosition = new Vector3(3 * take, 0, 0);
			Engine.Frame(0.5f);
			recorder.StopRecording();
			// This frame after StopRecording adds no key, since only two keys are asserted
			// afterwards.
			Engine.Frame(0.5f);

			Assert.Equal(new[] { new Keyframe(0f, take), new Keyframe(0.5f, 3 * take) }, clip.Curves["Arm/localPosition.x"].keys);
			// There are seven curves on each take. The second take's keys, 2 then 6, replace the
			// first's rather than adding to them.
			Assert.Equal(7, clip.Curves.Count);
		}
	}

	[Fact]
	public void SpritesLoadFromTexturesAndImageBytes()
	{
		List<string> loaded = new List<string>(), failed = new List<string>();
		SpriteResourceManager.OnSpriteLoaded = loaded.Add;
		SpriteResourceManager.OnSpriteLoadFailed = failed.Add;

		// Two files that load and one that does not: the missing one reaches only the failure
		// callback.
		SpriteResourceManager.LoadSprite("texture", "Images/blank.png");
		SpriteResourceManager.LoadSprite("bytes", "Images/raw.png");
		SpriteResourceManager.LoadSprite("missing", "Images/none.png");

		Assert.Equal(new[] { "texture", "bytes" }, loaded);
		Assert.Equal(new[] { "missing" }, failed);
		Assert.Equal(4, SpriteResourceManager.GetSprite("texture").texture.width);
		// The rect covers the whole 8 by 6 image, whose size is read from the PNG header.
		Assert.Equal(new Rect(0, 0, 8, 6), SpriteResourceManager.GetSprite("bytes").rect);
		Assert.Null(SpriteResourceManager.GetSprite("missing"));
	}

	[Fact]
	public void LocalizedImageShowsItsSpriteOnceTheKeyLoads()
	{
		GameObject gameObject;
		LocalizedImage localized = Build<LocalizedImage>("Logo", out gameObject);
		Engine.SetField(localized, "m_key", "logo");
		gameObject.SetActive(true);
		Engine.Frame();
		Image image = gameObject.GetComponent<Image>();
		Assert.Null(image.sprite);

		SpriteResourceManager.LoadSprite("logo", "Images/blank.png");
		// Loading the key sets the sprite at once, with no frame needed.
		Assert.Same(SpriteResourceManager.GetSprite("logo"), image.sprite);

		// A sprite loaded while the object is inactive still shows once the object is active
		// again.
		gameObject.SetActive(false);
		SpriteResourceManager.LoadSprite("logo", "Images/blank.png");
		gameObject.SetActive(true);
		Assert.Same(SpriteResourceManager.GetSprite("logo"), image.sprite);
	}
}
