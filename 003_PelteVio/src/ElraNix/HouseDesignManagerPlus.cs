using UnityEngine;
using ElraNix;

namespace ElraNix
{
    /// <summary>
    /// Empty class with no members; the file declares nothing else.
    /// </summary>
    public class HouseDesignManagerPlus
    {

    } // end of classs HouseDesignManagerPlus

} // end of namespace ElraNix
