/*
 * Ruler tool states, no through setRuler, valued 0 to 5.
 */
namespace PelteVio.DrawBlue
{
    public enum ModeReuler
    {
        no,


        copyok,

        waiting,

        startDraw,

        drawing,

        setRuler,


    }
}
