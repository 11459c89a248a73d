/*
 * Shakes a camera by jumping it to random offsets for a given number of steps and then putting it
 * back. Start records the base position once, so every shake is measured from that point and ends
 * there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace MyGame
{

    public class CameraShake : MonoSingleton<CameraShake>
    {
        public Transform cameraTransform;
        private float shakeCD = 0.02f;
        private Vector3 _currentPosition;

        void Start()
        {
            if (cameraTransform == null)
                cameraTransform = transform;
            _currentPosition = cameraTransform.position;
        }
        public void cameraShake(int _shakeCount)
        {
            StartCoroutine(Shake(_shakeCount));
        }
        IEnumerator Shake(int _shakeCount)
        {
            while (_shakeCount > 0)
            {
                float shakeRangefactor = UnityEngine.Random.Range(-0.2f, 0.2f);

                // One random factor is used on all three axes, so each step moves along the
                // diagonal by up to 0.2 per axis; 50 steps at 0.02 s take roughly one second.
                cameraTransform.position = _currentPosition + (Vector3.one * shakeRangefactor);
                yield return new WaitForSeconds(shakeCD);
                _shakeCount--;
            }

            cameraTransform.position = _currentPosition;
        }
    }
}
