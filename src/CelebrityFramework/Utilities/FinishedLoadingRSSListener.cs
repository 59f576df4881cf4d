/*
 * Callback signature that receives the array of RSS entries once loading finishes.
 */
using static CelebrityFramework.BaseClasses.Rss;

namespace CelebrityFramework.Utilities
{
	public delegate void FinishedLoadingRSSListener(RssEntry[] entries);
}
