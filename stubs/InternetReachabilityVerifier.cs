// Replacement for the InternetReachabilityVerifier asset that CustomIRVExample drives: on its first
// Update it fetches customMethodURL and tells whether the answer holds the expected data.
using UnityEngine;

namespace Assets.InternetReachabilityVerifier
{
    public class InternetReachabilityVerifier : MonoBehaviour
    {
        public enum Status
        {
            Offline,
            PendingVerification,
            Error,
            Mismatch,
            NetVerified
        }

        /// <summary>
        /// Only Custom is offered here; the real asset also has built-in detection methods.
        /// </summary>
        public enum CaptivePortalDetectionMethod
        {
            Custom
        }

        public delegate bool CustomMethodVerifierDelegate(WWW www, string customMethodExpectedData);

        public delegate void StatusChangedDelegate(Status newStatus);

        public CaptivePortalDetectionMethod captivePortalDetectionMethod = CaptivePortalDetectionMethod.Custom;
        public string customMethodURL = string.Empty;
        public string customMethodExpectedData = string.Empty;
        public CustomMethodVerifierDelegate customMethodVerifierDelegate;
        public StatusChangedDelegate statusChangedDelegate;
        public Status status = Status.Offline;
        public string lastError = string.Empty;

        private bool checkedOnce;

        private void Update()
        {
            // After the first check this stub never checks again, while the real asset keeps
            // rechecking over time, for example after an error or a mismatch.
            if (checkedOnce)
            {
                return;
            }
            checkedOnce = true;
            SetStatus(Status.PendingVerification);
            WWW www = new WWW(customMethodURL);
            if (www.error != null)
            {
                lastError = www.error;
                SetStatus(Status.Error);
                return;
            }
            bool verified = customMethodVerifierDelegate != null
                ? customMethodVerifierDelegate(www, customMethodExpectedData)
                : www.text.Contains(customMethodExpectedData);
            SetStatus(verified ? Status.NetVerified : Status.Mismatch);
        }

        private void SetStatus(Status value)
        {
            if (status != value)
            {
                status = value;
                statusChangedDelegate?.Invoke(value);
            }
        }
    }
}
