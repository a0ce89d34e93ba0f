/*
 * Passes validation only when both a name and a cover image are marked present.
 */
namespace TorlaDex.Components.Complex
{
    public class SaveExampleHouseDataVaild
    {
        public bool hasName = false;
        public bool hasCoverImage = false;

        public bool IsValid()
        {
            return hasName && hasCoverImage;
        }

    }
}
