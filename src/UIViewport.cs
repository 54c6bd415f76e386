using UnityEngine;

/// <summary>
/// Attaching this script to any camera will make it possible to view another camera's view in a small rectangle section of the screen.
/// It's similar to Unity's rect setting on the camera, but it allows you to pull the data from another camera in the scene instead.
/// </summary>

[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;	// Camera watching the scene
    public Transform topLeft;	// Transform of the top-left corner, defining the area of the screen the camera will be rendered in
    public Transform bottomRight;	// Transform of the bottom-right corner, defining the area of the screen the camera will be rendered in
	
    public float fullSize = 1f;	// Orthographic size that would be used if the viewport area was fullscreen (1 by default)
	
    private Camera mCam;	// This camera component
	
    void Start ()
    {
        // Cache this camera component
        mCam = camera;
        // Start runs once, so a source assigned later replaces this fallback only if set directly.
        if (sourceCamera == null)
            sourceCamera = Camera.main;
    }
	
    void LateUpdate ()
    {
        // Only if both corners are set
        if ( topLeft != null && bottomRight != null )
        {
            // Get the viewable corners of the viewport
            Vector3 topLeftScreen = sourceCamera.WorldToScreenPoint( topLeft.position );
            // Screen y counts up from the bottom, so the bottom-right corner supplies the rect's y
            // origin.
            Vector3 bottomRightScreen = sourceCamera.WorldToScreenPoint( bottomRight.position );
			
            // Recalculate camera's rectangle
            Rect newRect = new Rect(
                topLeftScreen.x / Screen.width,
                bottomRightScreen.y / Screen.height,
                ( bottomRightScreen.x - topLeftScreen.x ) / Screen.width,
                ( topLeftScreen.y - bottomRightScreen.y ) / Screen.height );
			
            // Size scales with the rect's share of screen height, e.g. fullSize 1 and height 0.25
            // give 0.25, keeping world scale as if fullscreen.
            float newSize = fullSize * newRect.height;
			
            // Store new values
            if ( newRect != mCam.rect )
                mCam.rect = newRect;
			
            // Assign only on change to avoid rewriting camera state every frame.
            if ( mCam.orthographicSize != newSize )
                mCam.orthographicSize = newSize;
        }
    }
}
