/*
 * Three house kinds, Pre, Paint and Scene, valued 0, 1 and 2.
 */
namespace ElraNix.DataNotConfuser
{
    public enum HouseType { Pre, Paint, Scene }
}
