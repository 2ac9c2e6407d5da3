/*
 * Keys for ResourceLoaderHelper.GetResource, which maps each one to one embedded bitmap.
 */
namespace Alredor
{
    public enum ResourceNameCommon
    {
        meldavelLogoBig,
        meldavelLogoBigEn,
        meldavelLogo,
        meldavelLogoWhite,
        SoDatImage,
        ToolbarImages
    }
}
