namespace PCAT.Device
{
    /// <summary>
    /// A channel's calibration state, from the CAL_STATUS of its calibration-info reply
    /// (CALIBRATED, NO_CAL, LOW_ONLY, HIGH_ONLY; anything else is Unknown).
    /// </summary>
    public enum CalbrationStatus
    {
        Unknown,
        Calibrated,
        NotCalibrated,
        LowOnly,
        HighOnly
    }
}
