// Stand-in for DOTween Pro's DOTweenAnimation (the DOTween plugin): the component that plays a tween set up in the
// inspector, forward or backwards, over duration seconds. Nothing is animated here; the tween's length is kept.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public float duration = 1f;

        public void DOPlayForward()
        {
        }

        public void DOPlayBackwards()
        {
        }
    }
}
