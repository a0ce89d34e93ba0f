// Stand-in for the Highlighting System plugin's HighlightingEffect: the camera component that renders the
// outlines of the HighlightableObjects in view. Nothing is drawn here; it marks a camera as highlighting.
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class HighlightingEffect : MonoBehaviour
{
}
