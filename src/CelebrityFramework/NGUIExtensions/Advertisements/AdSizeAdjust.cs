/*
 * Keeps the MoPub Android banner sized to an NGUI widget. Whenever the widget changes or an ad
 * loads, it measures the widget on screen and passes the pixel size to MoPubAndroid.SetBannerSize;
 * when an ad fails, it requests a new banner through the MopubMediation singleton. Handlers are
 * added in OnEnable and removed in OnDisable, so none run while the component is disabled.
 */
using UnityEngine;
using CelebrityFramework.BaseClasses;

namespace CelebrityFramework.NGUIExtensions.Advertisements
{
    public class AdSizeAdjust : MonoBehaviour
    {
        [SerializeField]
        private UIWidget _adSizeReference;

        void OnEnable()
        {
            _adSizeReference.onChange += OnResize;
            MoPubAndroidManager.onAdLoadedEvent += OnAdLoadedListener;
            MoPubAndroidManager.onAdFailedEvent += OnAdFailedListener;
        }
        void OnDisable()
        {
            _adSizeReference.onChange -= OnResize;
            MoPubAndroidManager.onAdLoadedEvent -= OnAdLoadedListener;
            MoPubAndroidManager.onAdFailedEvent -= OnAdFailedListener;


        }

        private void OnResize()
        {
            // Width and height are the screen positions of the max corner minus those of the min
            // corner, truncated to whole pixels. Example: corners at (100.7, 50.2) and (420.9,
            // 100.8) give 320 by 50.
            Bounds bounds = NGUIMath.CalculateAbsoluteWidgetBounds(_adSizeReference.cachedTransform);

            int topY = (int)UICamera.mainCamera.WorldToScreenPoint(bounds.min).y;
            int botY = (int)UICamera.mainCamera.WorldToScreenPoint(bounds.max).y;

            int leftX = (int)UICamera.mainCamera.WorldToScreenPoint(bounds.min).x;
            int rightX = (int)UICamera.mainCamera.WorldToScreenPoint(bounds.max).x;

            MoPubAndroid.SetBannerSize((rightX - leftX), (botY - topY));
        }

        private void OnAdLoadedListener()
        {
            OnResize();
        }

        private void OnAdFailedListener()
        {
            Singleton<MopubMediation>.Instance.RequestBannerAd();
        }
    }
}
