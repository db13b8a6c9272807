/*
 * Places the object once, at the top left, center or right of the main camera's view, plus an
 * offset.
 */
using UnityEngine;

public class CameraAnchor : MonoBehaviour {

    [SerializeField]
    private AnchorPosition _anchorPosition = AnchorPosition.TopCenter;
    private enum AnchorPosition { TopLeft, TopCenter, TopRight }

    [SerializeField]
    private Vector2 offset;

    private void Start()
    {
        // Viewport (1, 1) is the top-right corner, so border holds its world x and y; TopLeft uses
        // -border.x, mirroring that edge about x = 0, and every case keeps the current z.
        Vector2 border = Camera.main.ViewportToWorldPoint(new Vector3(1f, 1f, Camera.main.nearClipPlane));

        switch (_anchorPosition) {

            case AnchorPosition.TopLeft:
                transform.localPosition = new Vector3(-border.x+offset.x, border.y+offset.y, transform.localPosition.z);
			break;
                
		case AnchorPosition.TopCenter:
                transform.localPosition = new Vector3(offset.x, border.y+offset.y, transform.localPosition.z);
			break;

                case AnchorPosition.TopRight:
                transform.localPosition = new Vector3(border.x+offset.x, border.y+offset.y, transform.localPosition.z);
			break;
        }

    }

}
