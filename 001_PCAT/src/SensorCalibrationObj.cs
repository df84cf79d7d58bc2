namespace PCAT
{
    /// <summary>
    /// One row of the sensor calibration grid.
    /// </summary>
    public class SensorCalibrationObj
    {
    }
}
