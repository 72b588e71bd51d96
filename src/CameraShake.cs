using System;
using UnityEngine;

/// <summary>
/// This component checks if the camera should shake on LateUpdate.
/// It should be usually set the last executed execution order.
/// DoShake starts shaking the camera with given amplitude and expireTime.
/// The amplitude decreases over time until the shake stops.
/// </summary>
public class CameraShake : MonoBehaviour
{
	public bool shake; 
	public float shakeAmplitude = 1.0f;
	public float shakeExpireTime = 1.0f;
		
	public bool xAxis=true;
	public bool yAxis=true;
	public bool zAxis=true;
	
	Vector3 shakeVector;
	
	void LateUpdate()
	{
		if(shake)
		{
				// The offset is added to the position each frame and never taken back, so the
				// camera ends up displaced.
				RandomizeVector();
				
				Vector3 pos = transform.position;
				pos+= shakeVector ;
				transform.position = pos;			
				// Amplitude falls by shakeExpireTime per second, so the shake lasts amplitude /
				// expireTime seconds.
				shakeAmplitude -= shakeExpireTime*Time.deltaTime;
				if(shakeAmplitude<0)
				{
					shake = false;
					shakeAmplitude=0;
				}
		}
	}
	
	void RandomizeVector()
	{
		if(xAxis)
			shakeVector.x = UnityEngine.Random.Range(-shakeAmplitude,shakeAmplitude);
		if(yAxis)
			shakeVector.y = UnityEngine.Random.Range(-shakeAmplitude,shakeAmplitude);
		if(zAxis)
			shakeVector.z = UnityEngine.Random.Range(-shakeAmplitude,shakeAmplitude);	
	}

	public void DoShake(float amplitude, float expireTime)
	{
		shakeAmplitude = amplitude;
		shakeExpireTime = expireTime;
		shake = true;
	}
}
