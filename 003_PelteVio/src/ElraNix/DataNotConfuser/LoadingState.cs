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
        ErrorDownloadData,
        /// <summary>Queued for a download that has not begun (missing from the tree; written from its callers):
        /// the mall's placement waits through it as through Loading.</summary>
        Waiting
    }
}
