namespace ElraNix.DataNotConfuser
{
    /// <summary>
    /// A design as the legacy design-content service keeps it (missing from the tree; written from its callers):
    /// housedesigncontent holds the design's JSON; setDesignData copies a fetched design into this one.
    /// </summary>
    public class DesignData : UIData
    {
        public string housdedesigncontentid;
        public string userdefinename;
        public string housename;
        public string productid;
        public string style;
        public string pictures;
        public string vrpictures;
        public string description;
        public string housedesigncontent;
        public string userid;

        public void setDesignData(DesignData _data)
        {
            housdedesigncontentid = _data.housdedesigncontentid;
            userdefinename = _data.userdefinename;
            housename = _data.housename;
            productid = _data.productid;
            style = _data.style;
            pictures = _data.pictures;
            vrpictures = _data.vrpictures;
            description = _data.description;
            housedesigncontent = _data.housedesigncontent;
            userid = _data.userid;
        }
    }
}
