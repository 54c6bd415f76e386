using UnityEngine;

namespace ChartboostSDK
{
	/// <summary>
	/// Numeric values are explicit and 7 is unassigned, so entries must keep their numbers rather
	/// than rely on declaration order.
	/// </summary>
	public enum CBImpressionError
	{
		Internal                        = 0, // Internal error
		InternetUnavailable				= 1, // Internet is currently unavailable 
		TooManyConnections				= 2, // Network error
		WrongOrientation				= 3, // The device is in the wrong orientation
		FirstSessionInterstitialsDisabled = 4, // Can't show interstitials in the first session
		NetworkFailure					= 5, // Network error
		NoAdFound						= 6, // No ads found
		ImpressionAlreadyVisible        = 8, // Can't show more than one impression at a time
		NoHostActivity					= 9, // No host activity started
		UserCancellation				= 10, // Viewing canceled early by the user
		InvalidLocation					= 11, // Invalid Chartboost location
		VideoUnAvailable				= 12, // Video is unavailable
		VideoIdMissing					= 13, // Missing YouTube video id
		ErrorPlayingVideo				= 14, // Internal error while playing video
		InvalidResponse					= 15, // Chartboost response invalid
		AssetsDownloadFailure			= 16, // Assets failed to download 
		ErrorCreatingView				= 17, // Error creating view
		ErrorDisplayingView				= 18, // Error displaying view
	};
}
