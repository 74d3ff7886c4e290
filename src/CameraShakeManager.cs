/*
 * Drives the main camera's CameraShake component with three preset strengths behind a priority
 * gate. playShake starts a shake only when its priority beats the one being held. Update must run
 * every frame: it counts time up to the given step and then resets the priority to zero. The
 * component is looked up lazily and cached in a static field.
 */
using UnityEngine;

public class CameraShakeManager  {


    public enum ShakeLevel
    {
        weak,
        medium,
        strong
    }

    private static class Nested
    {
        internal static readonly CameraShakeManager instance = new CameraShakeManager();

        static Nested()
        {
            // If no main camera exists yet, the field stays null and later calls retry the lookup.
            cameraShake = Camera.mainCamera == null ? null : Camera.mainCamera.GetComponent("CameraShake") as CameraShake;
        }
        
    }

    public static CameraShakeManager Instance
    {
        get { return Nested.instance; }
    }

    private CameraShakeManager()
    {

    }
    /// <summary>
    /// Each level pairs a Decay with an Intensity, and PlayShake copies both into CameraShake
    /// before calling Shake.
    /// </summary>
    private const float DecayWeak = 0.012f;
    private const float IntensityWeak = 0.3f; 
    private const float DecayMedium = 0.025f;
    private const float IntensityMedium = 0.6f; 
    private const float DecayStrong = 0.020f;       
    private const float IntensityStrong = 0.9f;

    private static CameraShake  cameraShake;

    /// <summary>
    /// nowStep is how long nowPriority blocks lower or equal priorities, measured against deltaTime
    /// summed from Time.deltaTime.
    /// </summary>
    private float nowStep= 0;
    private float deltaTime = 0;
    private int nowPriority = 0;

    public void SetCameraPos(Vector3 pos)
    {
        if (cameraShake == null)
        {
            cameraShake = Camera.mainCamera.GetComponent("CameraShake") as CameraShake;
        }
        if (cameraShake != null) cameraShake.originPosition = pos;
    }


    public void playShake(ShakeLevel level, float step, int priority)
    {
        // The test is strictly greater, e.g. while 2 is held, another 2 is dropped and 3 restarts
        // the timer. The state updates even if no CameraShake was found.
        if (priority > nowPriority)
        {
            //播放效果
            PlayShake(level);
            nowStep = step;
            deltaTime = 0;
            nowPriority = priority;
        }
    }

    private void PlayShake(ShakeLevel level)
    {
        if (cameraShake == null)
        {
            cameraShake = Camera.mainCamera.GetComponent("CameraShake") as CameraShake;
        }

        if (cameraShake == null)
        {
            return;
        }

        switch (level)
        {
            case ShakeLevel.weak:
                cameraShake.Decay = DecayWeak;
                cameraShake.Intensity = IntensityWeak;
                break;
            case ShakeLevel.medium:
                cameraShake.Decay = DecayMedium;
                cameraShake.Intensity = IntensityMedium;
                break;
            case ShakeLevel.strong:
                cameraShake.Decay = DecayStrong;
                cameraShake.Intensity = IntensityStrong;
                break;
        }

        cameraShake.Shake();
    }

    public void Update()
    {
        if (nowPriority > 0)
        {
            // The check runs before this frame's time is added, e.g. step 0.5 with 0.2 s frames
            // clears on the fourth Update (0, 0.2, 0.4, 0.6).
            if (deltaTime >= nowStep)
            {
                nowPriority = 0;
            }
            deltaTime += Time.deltaTime;
        }
    }
}
