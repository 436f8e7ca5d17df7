// A small replacement for Unity's Standard Assets, for running FirstPersonController_ea off the
// engine: input from the host, mouse look, the field-of-view kick and the head and landing bobs.
using System;
using System.Collections;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) => Input.GetAxis(name);
        public static bool GetButtonDown(string name) => Input.GetButtonDown(name);
    }
}

namespace UnityStandardAssets.Utility
{
    // "Mouse X" turns the body about y, "Mouse Y" pitches the camera, held within 90 degrees.
    public class MouseLook
    {
        public float XSensitivity = 2f;
        public float YSensitivity = 2f;
        float m_Pitch;

        public void Init(Transform character, Transform camera)
        {
            m_Pitch = (camera.localRotation.eulerAngles.x + 180f) % 360f - 180f;
        }

        public void LookRotation(Transform character, Transform camera)
        {
            character.localRotation *= Quaternion.Euler(0, CrossPlatformInputManager.GetAxis("Mouse X") * XSensitivity, 0);
            m_Pitch = Math.Clamp(m_Pitch - CrossPlatformInputManager.GetAxis("Mouse Y") * YSensitivity, -90f, 90f);
            camera.localRotation = Quaternion.Euler(m_Pitch, 0, 0);
        }

        public void UpdateCursorLock()
        {
        }
    }

    // Widens the camera's field of view when running starts and brings it back when it ends.
    public class FOVKick
    {
        public float FOVIncrease = 3f;
        public float TimeToIncrease = 1f;
        public float TimeToDecrease = 1f;
        Camera m_Camera;
        float m_OriginalFov;

        public void Setup(Camera camera)
        {
            m_Camera = camera;
            m_OriginalFov = camera.fieldOfView;
        }

        public IEnumerator FOVKickUp() => Kick(m_OriginalFov + FOVIncrease, TimeToIncrease);
        public IEnumerator FOVKickDown() => Kick(m_OriginalFov, TimeToDecrease);

        IEnumerator Kick(float target, float duration)
        {
            float from = m_Camera.fieldOfView;
            for (float t = 0; t < duration; t += Time.deltaTime)
            {
                m_Camera.fieldOfView = from + (target - from) * t / duration;
                yield return null;
            }
            m_Camera.fieldOfView = target;
        }
    }

    // Sways the camera sideways once and bobs it up twice per step interval walked.
    public class CurveControlledBob
    {
        public float HorizontalBobRange = 0.1f;
        public float VerticalBobRange = 0.1f;
        Vector3 m_OriginalPosition;
        float m_Interval, m_Cycle;

        public void Setup(Camera camera, float bobBaseInterval)
        {
            m_OriginalPosition = camera.transform.localPosition;
            m_Interval = bobBaseInterval;
        }

        public Vector3 DoHeadBob(float speed)
        {
            m_Cycle += speed * Time.deltaTime / m_Interval * 2f * MathF.PI;
            return m_OriginalPosition + new Vector3(MathF.Sin(m_Cycle) * HorizontalBobRange, MathF.Sin(2f * m_Cycle) * VerticalBobRange, 0);
        }
    }

    // On landing, the offset dips to BobAmount and comes back over BobDuration.
    public class LerpControlledBob
    {
        public float BobDuration = 0.2f;
        public float BobAmount = 0.1f;
        float m_Offset;

        public float Offset() => m_Offset;

        public IEnumerator DoBobCycle()
        {
            for (float t = 0; t < BobDuration; t += Time.deltaTime)
            {
                m_Offset = BobAmount * MathF.Sin(MathF.PI * t / BobDuration);
                yield return null;
            }
            m_Offset = 0;
        }
    }
}
