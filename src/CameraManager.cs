/*
 * Drives timed orthographic-size effects on two NGUI cameras, which Init finds by path.
 * OCam_HighLight picks the object camera, sets the duration and resets the timer. LateUpdate then
 * eases the current camera's size each frame toward a target derived from the saved base size
 * oFov. When the duration elapses, a zoom effect falls back to Normal, and Normal then ends in the
 * idle MAX state. While idle, any drift of the object camera away from oFov starts a Normal effect
 * to pull it back.
 */
using UnityEngine;

public enum eCAMERATYPE
{
	Objects,
	Ui,
}

public enum eCAMERAEFFECT
{
	Normal = 0,
	ZoomIn,
	ZoomIn_X2,
	ZoomIn_X3,
	ShakeTime_X20,
	ZoomActive,
	ZoomOut,

	MAX
}

public class CameraManager : nMonoSingleton<CameraManager> {

	private const float 	fDefaultMaxTime_	= 1.2f;

	private Camera			cam_NGUI_Object_;
	public  Camera uCam
	{
		get { return cam_NGUI_Ui_; }
	}
	public  Camera oCam
	{
		get { return cam_NGUI_Object_; }
	}

	private Camera 			cam_NGUI_Ui_;
	public  Camera			curruntCam_;

	private float 			fFrame_;

	public	float 			oFov = 1.0f;
	public  float 			uFov = 1.0f;

	/// <summary>
	/// MAX means no effect is running, and LateUpdate only animates while this differs from MAX.
	/// </summary>
	private eCAMERAEFFECT 	camEffect_ = eCAMERAEFFECT.MAX;
	private float			fMaxTime_ = fDefaultMaxTime_;

	public override bool Init()
	{
		cam_NGUI_Object_ = GameObject.Find("NGUI/CamO").GetComponent<Camera>();
		cam_NGUI_Ui_ = GameObject.Find("NGUI/CamU").GetComponent<Camera>();

		// FOV Save
		oFov = cam_NGUI_Object_.orthographicSize;
		uFov = cam_NGUI_Ui_.orthographicSize;

		return true;
	}

	public void OcamActive(bool _isActive) 
	{
		oCam.gameObject.SetActive(_isActive);
		oCam.transform.localPosition = Vector3.zero;
	}
	public void UcamActive(bool _isActive)
	{
		uCam.gameObject.SetActive(_isActive);
		uCam.transform.localPosition = Vector3.zero;
	}

	

	private void LateUpdate()
	{
		// 카메라 효과 컷
		if (camEffect_ != eCAMERAEFFECT.MAX)
		{
			// At game end any running effect becomes Normal, which eases the size back toward
			// oFov.
			if( GameSystem.isGameEnd_ )
				camEffect_ = eCAMERAEFFECT.Normal;
			
			// bChack is true on the frame fFrame_ reaches fMaxTime_. Resetting fFrame_ here gives
			// the follow-up Normal effect its own full duration.
			bool bChack = (fFrame_ >= fMaxTime_);
			if( bChack )
				fFrame_ = 0.0f;

			if ( null == curruntCam_ )
				return;
			
			switch (camEffect_)
			{
			case eCAMERAEFFECT.Normal:
				if( bChack )
					camEffect_ = eCAMERAEFFECT.MAX;
				curruntCam_.orthographicSize = Mathf.Lerp(curruntCam_.orthographicSize, oFov, 0.1f);
				break;
			case eCAMERAEFFECT.ZoomActive:
				if( bChack )
					camEffect_ = eCAMERAEFFECT.Normal;
				curruntCam_.orthographicSize = Mathf.Lerp(curruntCam_.orthographicSize, oFov - 0.2f, 0.1f);
				break;
			case eCAMERAEFFECT.ZoomIn:
			case eCAMERAEFFECT.ZoomIn_X2:
			case eCAMERAEFFECT.ZoomIn_X3:
				if( bChack )
					camEffect_ = eCAMERAEFFECT.Normal;
				// The target shrinks by 0.2 per enum step: ZoomIn (1) aims for oFov - 0.2, and
				// ZoomIn_X3 (3) aims for oFov - 0.6.
				curruntCam_.orthographicSize = Mathf.Lerp(curruntCam_.orthographicSize, oFov - (0.2f * (int)camEffect_), 0.1f);
				break;
			case eCAMERAEFFECT.ZoomOut:
				if( bChack )
					camEffect_ = eCAMERAEFFECT.Normal;
				curruntCam_.orthographicSize = Mathf.Lerp(curruntCam_.orthographicSize, oFov + 0.2f, 0.1f);
				break;
			}

			fFrame_ += Time.deltaTime;
		}
		else
		{
			if( (oFov != oCam.orthographicSize) )
				OCam_HighLight(eCAMERAEFFECT.Normal, 0.0f);
		}
	}
	
	public void OCam_HighLight(eCAMERAEFFECT _effect, float _fMax = 0.0f)
	{
		GameHighList(eCAMERATYPE.Objects, _effect, _fMax);
	}
	
	private void GameHighList(eCAMERATYPE _camera, eCAMERAEFFECT _effect, float _fMax = 0.0f)
	{
		// A zero or negative _fMax keeps the 1.2-second default.
		fMaxTime_ = (_fMax > 0.0f ? _fMax : fDefaultMaxTime_);
		fFrame_ = 0.0f;

		switch (_camera) 
		{
		case eCAMERATYPE.Objects:	curruntCam_ = oCam;	break;
		case eCAMERATYPE.Ui:		curruntCam_ = uCam;	break;
		}
		camEffect_ = _effect;
	}
}
