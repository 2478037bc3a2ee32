/*
 * Pins down the engine behaviours the game depends on. Each one is checked against a Probe
 * component that records its lifecycle and trigger callbacks in a log. The tests step the
 * in-process host one frame at a time with UnityHost.Frame and share the InProcess collection,
 * which keeps them off each other's static engine state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine rules the game leans on hardest.
[Collection("InProcess")]
public class EngineTests
{
	public class Probe : MonoBehaviour
	{
		public List<string> log = new List<string>();
		public GameObject target;
		public float waited = -1;
		void Awake() { log.Add("Awake"); }
		void Start() { log.Add("Start"); }
		/// <summary>
		/// Update and OnTriggerStay2D log only their first call, so the order assertions stay exact
		/// however many frames pass.
		/// </summary>
		void Update() { if (!log.Contains("Update")) log.Add("Update"); }
		void OnDestroy() { log.Add("OnDestroy"); }
		void OnTriggerEnter2D(Collider2D c) { log.Add("Enter"); }
		void OnTriggerStay2D(Collider2D c) { if (!log.Contains("Stay")) log.Add("Stay"); }
		public IEnumerator Wait(float s) { yield return new WaitForSeconds(s); waited = Time.time; }
	}

	[Fact]
	public void DestroyIsDeferredToTheEndOfTheFrameAndThenEqualsNull()
	{
		GameObject go = new GameObject("victim", typeof(Probe));
		Probe probe = go.GetComponent<Probe>();
		Object.Destroy(go);
		// Until the frame ends, the destroyed object still compares non-null. After Frame, both
		// object and component compare equal to null, yet the C# reference still reaches the log,
		// which shows OnDestroy ran.
		Assert.True(go != null);
		UnityHost.Frame();
		Assert.True(go == null);
		Assert.True(probe == null);
		Assert.Contains("OnDestroy", probe.log);
	}

	[Fact]
	public void AwakeRunsOnAddAndStartBeforeTheFirstUpdate()
	{
		GameObject go = new GameObject("order");
		Probe probe = go.AddComponent<Probe>();
		Assert.Equal(new[] { "Awake" }, probe.log);
		UnityHost.Frame();
		Assert.Equal(new[] { "Awake", "Start", "Update" }, probe.log);
		Object.DestroyImmediate(go);
	}

	[Fact]
	public void WaitForSecondsRunsOnScaledTime()
	{
		GameObject go = new GameObject("waiter", typeof(Probe));
		Probe probe = go.GetComponent<Probe>();
		Time.timeScale = 0.5f;
		try
		{
			probe.StartCoroutine(probe.Wait(1f));
			for (int i = 0; i < 45; i++) UnityHost.Frame();   // 1.5 s of frames = 0.75 s of game time
			Assert.Equal(-1, probe.waited);
			// Twenty more frames make 65 in all: about 2.17 s of frames, or 1.08 s of game time,
			// which is past the 1 s wait.
			for (int i = 0; i < 20; i++) UnityHost.Frame();
			Assert.NotEqual(-1, probe.waited);
		}
		finally { Time.timeScale = 1f; Object.DestroyImmediate(go); }
	}

	[Fact]
	public void InstantiateRemapsReferencesInsideTheCopiedTree()
	{
		GameObject root = new GameObject("root", typeof(Probe));
		GameObject child = new GameObject("child");
		child.transform.parent = root.transform;
		GameObject outside = new GameObject("outside");
		root.GetComponent<Probe>().target = child;
		GameObject copy = Object.Instantiate(root);
		// A reference to an object inside the copied tree is retargeted to the copy's own child. A
		// reference to an object outside the tree keeps pointing at the original.
		Assert.Equal(copy.transform.GetChild(0).gameObject, copy.GetComponent<Probe>().target);
		root.GetComponent<Probe>().target = outside;
		Assert.Equal(outside, Object.Instantiate(root).GetComponent<Probe>().target);
		Object.DestroyImmediate(root);
		Object.DestroyImmediate(outside);
	}

	[Fact]
	public void OverlappingTriggersGetEnterThenStay()
	{
		GameObject a = new GameObject("a", typeof(Probe), typeof(BoxCollider2D), typeof(Rigidbody2D));
		a.GetComponent<Rigidbody2D>().isKinematic = true;
		a.GetComponent<BoxCollider2D>().isTrigger = true;
		// Only a has the kinematic body and the trigger flag. b is a plain collider half a unit
		// away, so the two default boxes overlap and b still receives the trigger callbacks.
		GameObject b = new GameObject("b", typeof(Probe), typeof(BoxCollider2D));
		b.transform.position = new Vector3(0.5f, 0, 0);
		UnityHost.Frame();
		// The first frame reports Enter and the second reports Stay.
		UnityHost.Frame();
		Assert.Equal(new[] { "Enter", "Stay" }, b.GetComponent<Probe>().log.FindAll(s => s == "Enter" || s == "Stay"));
		Object.DestroyImmediate(a);
		Object.DestroyImmediate(b);
	}
}
