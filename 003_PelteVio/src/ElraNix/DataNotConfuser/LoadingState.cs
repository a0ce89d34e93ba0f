namespace ElraNix.DataNotConfuser
{
    /// <summary>
    /// NotStart is the zero value, so a fresh state reads as not started.
    /// </summary>
    public enum LoadingState
    {
        NotStart,
        Loading,
        Loaded,
        LoadWithError,
        NotLoadButCached,
        ErrorDownloadData
    }
}
