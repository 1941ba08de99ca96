namespace Utility
{
    /// <summary>
    /// A delegate used for Interpolator scaling.
    /// </summary>
    public delegate float InterpolatorScaleDelegate(float progress);
}
