/*
 * Shake records the current position and the start intensity. Each Update then moves the transform
 * to a random point within that radius of the recorded position and shrinks the radius by Decay,
 * so the defaults 0.03 and 0.0015 shake for about 20 frames.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	public Vector3 originPosition;

	public float Decay = 0.0015f;

	public float Intensity = 0.03f;

	private float shake_decay;

	private float shake_intensity;

	private bool _isShaking;

	public bool IsShaking => _isShaking;

	private void Update()
	{
		if (_isShaking)
		{
			if (shake_intensity > 0f)
			{
				base.transform.position = originPosition + UnityEngine.Random.insideUnitSphere * shake_intensity;
				shake_intensity -= shake_decay;
			}
			else
			{
				_isShaking = false;
			}
		}
	}

	public void Shake()
	{
		_isShaking = true;
		originPosition = base.transform.position;
		shake_intensity = Intensity;
		shake_decay = Decay;
	}
}
