using System.Collections.Generic;

namespace ElraNix.DataNotConfuser
{
    /// <summary>The furniture category tree of the category request's reply (missing from the tree; written from its callers).</summary>
    public class CategoryRoot
    {
        public List<CategoryItem> list;
    }
}
