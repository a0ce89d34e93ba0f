using UnityEngine;

namespace TorlaDex.Components
{
    /// <summary>
    /// A panel's display state, as the panel reports it.
    /// </summary>
    public enum PanelDisplayStatus
    {
        Shown,
        Hidden,
        Vanished
    }

    /// <summary>
    /// A container view: Show, Hide and Vanish, Size and the pointer events come from GalbevelUIView; the panel
    /// reports its state as a PanelDisplayStatus.
    /// </summary>
    [AddComponentMenu("GalbevelUI/GalbevelUIPanel")]
    public class GalbevelUIPanel : GalbevelUIView
    {
        public new PanelDisplayStatus DisplayStatus
        {
            get
            {
                switch (base.DisplayStatus)
                {
                    case TorlaDex.DisplayStatus.Hide: return PanelDisplayStatus.Hidden;
                    case TorlaDex.DisplayStatus.Vanish: return PanelDisplayStatus.Vanished;
                    default: return PanelDisplayStatus.Shown;
                }
            }
            set
            {
                base.DisplayStatus = value == PanelDisplayStatus.Hidden ? TorlaDex.DisplayStatus.Hide
                    : value == PanelDisplayStatus.Vanished ? TorlaDex.DisplayStatus.Vanish : TorlaDex.DisplayStatus.Show;
            }
        }
    }
}
