// Stand-in for Unity's Standard Assets (CrossPlatformInput, the first person MouseLook, and the
// Utility FOVKick, CurveControlledBob and LerpControlledBob), written from their caller
// src/UnityStandardAssets/Characters/FirstPerson/FirstPersonController.cs.
using System;
using System.Collections;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    // Hands on to UnityEngine.Input.
    public static class CrossPlatformInputManager
    {
        public static bool GetButtonDown(string name) => Input.GetButtonDown(name);
        public static float GetAxis(string name) => Input.GetAxis(name);
    }
}

namespace UnityStandardAssets.Characters.FirstPerson
{
    // Mouse X turns the character about y; Mouse Y tilts the camera, kept within -90..90 degrees.
    [Serializable]
    public class MouseLook
    {
        public float XSensitivity = 2f;
        public float YSensitivity = 2f;

        private Quaternion m_CameraStartRot;
        private float m_Pitch;

        public void Init(Transform character, Transform camera)
        {
            m_CameraStartRot = camera.localRotation;
            m_Pitch = 0f;
        }

        public void LookRotation(Transform character, Transform camera)
        {
            character.localRotation *= Quaternion.Euler(0f, Input.GetAxis("Mouse X") * XSensitivity, 0f);
            m_Pitch = Mathf.Clamp(m_Pitch - Input.GetAxis("Mouse Y") * YSensitivity, -90f, 90f);
            camera.localRotation = m_CameraStartRot * Quaternion.Euler(m_Pitch, 0f, 0f);
        }
    }
}

namespace UnityStandardAssets.Utility
{
    // Widens the camera's field of view when running starts and brings it back when it stops.
    [Serializable]
    public class FOVKick
    {
        public Camera Camera;
        public float FOVIncrease = 3f;
        public float TimeToIncrease = 1f;
        public float TimeToDecrease = 1f;

        private float m_OriginalFov;

        public void Setup(Camera camera)
        {
            Camera = camera;
            m_OriginalFov = camera.fieldOfView;
        }

        // How far the kick is, 0..1 (a kick cut short goes on from where it was).
        private float Kick() => Mathf.Clamp01((Camera.fieldOfView - m_OriginalFov) / FOVIncrease);

        public IEnumerator FOVKickUp()
        {
            for (float k = Kick(); k < 1f; k += Time.deltaTime / TimeToIncrease)
            {
                Camera.fieldOfView = m_OriginalFov + k * FOVIncrease;
                yield return null;
            }
            Camera.fieldOfView = m_OriginalFov + FOVIncrease;
        }

        public IEnumerator FOVKickDown()
        {
            for (float k = Kick(); k > 0f; k -= Time.deltaTime / TimeToDecrease)
            {
                Camera.fieldOfView = m_OriginalFov + k * FOVIncrease;
                yield return null;
            }
            Camera.fieldOfView = m_OriginalFov;
        }
    }

    // Head bob: the camera sways sideways once every two steps and dips once a step.
    [Serializable]
    public class CurveControlledBob
    {
        public float HorizontalBobRange = 0.1f;
        public float VerticalBobRange = 0.1f;

        private Vector3 m_OriginalCameraPosition;
        private float m_BobBaseInterval;
        private float m_Steps;

        public void Setup(Camera camera, float bobBaseInterval)
        {
            m_BobBaseInterval = bobBaseInterval;
            m_OriginalCameraPosition = camera.transform.localPosition;
        }

        public Vector3 DoHeadBob(float speed)
        {
            m_Steps += speed * Time.deltaTime / m_BobBaseInterval;
            return m_OriginalCameraPosition + new Vector3(Mathf.Sin(m_Steps * Mathf.PI) * HorizontalBobRange,
                                                          Mathf.Sin(m_Steps * 2f * Mathf.PI) * VerticalBobRange, 0f);
        }
    }

    // The dip on landing: Offset() goes down to BobAmount and back to 0 over 2 * BobDuration.
    [Serializable]
    public class LerpControlledBob
    {
        public float BobDuration = 0.2f;
        public float BobAmount = 0.1f;

        private float m_Offset;

        public float Offset() => m_Offset;

        public IEnumerator DoBobCycle()
        {
            for (float t = 0f; t < BobDuration; t += Time.deltaTime)
            {
                m_Offset = Mathf.Lerp(0f, BobAmount, t / BobDuration);
                yield return null;
            }
            for (float t = 0f; t < BobDuration; t += Time.deltaTime)
            {
                m_Offset = Mathf.Lerp(BobAmount, 0f, t / BobDuration);
                yield return null;
            }
            m_Offset = 0f;
        }
    }
}
