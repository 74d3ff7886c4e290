/*
 * Animates a camera's orthographic size or position over a set duration. Callers set lastTime (the
 * duration) and the target, call Play to capture the starting state, then call Update each frame
 * with the elapsed time. lastTime counts down as the remaining time, and IsPlaying turns false on
 * the first Update after it reaches zero.
 */
using UnityEngine;

abstract class CameraAnimBase
{
    public float lastTime;
    protected Camera _camera;
    protected bool _bStart;

    public abstract void Play();
    public abstract void Update(float dt);

    public CameraAnimBase(Camera camera)
    {
        _camera = camera;
    }

    public bool IsPlaying()
    {
        return _bStart;
    }
}

class CameraAnimScale : CameraAnimBase
{
    public float targetSize;

    public AnimationCurve curve;

    float _speed;
    float _from;
    float _amountPerDelta;
	float _factor ;

	public CameraAnimScale(Camera camera) : base (camera) { }

	public override void Play()
	{
		_bStart = true;
		_from = _camera.orthographicSize;
		// Curve progress per second, so _factor reaches 1 as lastTime runs out; for example,
		// lastTime 0.5 gives 2 per second.
		_amountPerDelta = Mathf.Abs(lastTime > 0f ? 1f / lastTime : 1000f);
		_factor = 0f;
		_speed = (targetSize - _camera.orthographicSize) / lastTime;
	}

	public override void Update(float dt)
	{
		if (!_bStart)
			return;
		
		if (lastTime <= 0f)
		{
			_bStart = false;
			return;
		}

		// Clamping dt to the time left stops the last step from overshooting; with 0.02 left and
		// dt 0.05, only 0.02 is applied.
		if (lastTime < dt)
			dt = lastTime;

		lastTime -= dt;
		
		if (curve != null)
		{
			_factor += _amountPerDelta * dt;
			float val = curve.Evaluate(_factor);
			// Blends the start and target sizes by the curve value, so a curve ending at 1 lands
			// exactly on targetSize.
			_camera.orthographicSize = _from * (1f - val) + targetSize * val;
		}
		else
			_camera.orthographicSize = _camera.orthographicSize + _speed * dt;
	}
}

class CameraAnimTrans : CameraAnimBase
{
    public Vector3 targetPos;

    float _speed;
    Vector3 _dir;

    public CameraAnimTrans(Camera camera) : base (camera) { }

	public override void Play()
	{
		_bStart = true;
		Vector3 source = _camera.transform.position;
		Vector3 significance = targetPos - source;
		float dist = significance.magnitude;
		// Speed and direction are fixed at Play, so moving the camera elsewhere during the
		// animation shifts where it ends.
		_speed = dist / lastTime;
		_dir = significance.normalized;
	}

	public override void Update(float dt)
	{
		if (!_bStart)
			return;

		if (lastTime <= 0f)
		{
			_bStart = false;
			return;
		}
		
		if (lastTime < dt)
			dt = lastTime;

   		lastTime -= dt;
		Vector3 delta = _dir * (_speed * dt);
		Vector3 pos = _camera.transform.position + delta;
		_camera.transform.position = pos;
	}
}
