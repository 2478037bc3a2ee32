// Stand-in for NGUI: UIProgressBar and UISlider (a value from 0 to 1).
using System;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	[SerializeField] float mValue = 1f;

	public float value { get { return mValue; } set { mValue = float.IsNaN(value) ? 0f : Math.Clamp(value, 0f, 1f); } }
}

public class UISlider : UIProgressBar
{
}
