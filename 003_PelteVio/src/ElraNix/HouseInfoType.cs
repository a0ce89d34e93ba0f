/*
 * Three house info kinds numbered from 1 rather than 0.
 */
namespace ElraNix
{
    public enum HouseInfoType
    {
        /// <summary>
        /// The explicit 1 makes Design 2 and Work 3; default(HouseInfoType) is 0, which names no
        /// member.
        /// </summary>
        House = 1,
        Design,
        Work
    }
}
