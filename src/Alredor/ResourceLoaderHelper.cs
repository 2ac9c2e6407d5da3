/*
 * Loads bitmaps embedded as assembly resources and prepares them for display. GetResource maps
 * each ResourceNameCommon value to a fixed resource path in the assembly that holds
 * AlredorFormCore. The other two methods take the assembly type and resource path from the caller
 * and pass them to the same TaldaVo loader. No state is kept between calls.
 */
using System;

namespace Alredor
{
    using System.Drawing;

    using TaldaVo.Data;
    using TaldaVo.Windows.Forms;

    using Alredor.Common;

    public static class ResourceLoaderHelper
    {
        /// <summary>
        /// All images are embedded in the assembly that holds AlredorFormCore. Returns null for an
        /// unmapped value.
        /// </summary>
        public static Bitmap GetResource(ResourceNameCommon resName)
        {
            // Every enum value has its own case, and each path is the namespace-qualified name of
            // the embedded file, so renaming or moving an image file changes the string that must
            // be passed here.
            switch (resName)
            {
                case ResourceNameCommon.meldavelLogoBig:
                    return TaldaVo.Drawing.ResourceHelper.LoadBitamp(typeof (Alredor.Common.AlredorForm.AlredorFormCore), "Alredor.Common.Images.meldavelLogoBig.bmp");
                case ResourceNameCommon.meldavelLogoBigEn:
                    return TaldaVo.Drawing.ResourceHelper.LoadBitamp(typeof (Alredor.Common.AlredorForm.AlredorFormCore), "Alredor.Common.Images.meldavelLogoBig_en.bmp");
                case ResourceNameCommon.meldavelLogo:
                    return TaldaVo.Drawing.ResourceHelper.LoadBitamp(typeof (Alredor.Common.AlredorForm.AlredorFormCore), "Alredor.Common.Images.meldavelLogo.bmp");
                case ResourceNameCommon.meldavelLogoWhite:
                    return TaldaVo.Drawing.ResourceHelper.LoadBitamp(typeof(Alredor.Common.AlredorForm.AlredorFormCore), "Alredor.Common.Images.meldavelLogoWhite.bmp");                
                case ResourceNameCommon.SoDatImage:
                    return TaldaVo.Drawing.ResourceHelper.LoadBitamp(typeof (Alredor.Common.AlredorForm.AlredorFormCore), "Alredor.Common.Images.SoDatImage.bmp");
                case ResourceNameCommon.ToolbarImages:
                    return TaldaVo.Drawing.ResourceHelper.LoadBitamp(typeof (Alredor.Common.AlredorForm.AlredorFormCore), "Alredor.Common.Images.ToolbarImages.bmp");
            }
            // Reached only by a value with no case above, such as a member added to
            // ResourceNameCommon without a matching case.
            return null;
        }

        public static DevExpress.Utils.ImageCollection GetImageCollection16x16(System.Type assemblyType, string imageName)
        {
            DevExpress.Utils.ImageCollection imageCollection = new DevExpress.Utils.ImageCollection();
            imageCollection.ImageSize = new System.Drawing.Size(16,16);
            imageCollection.TransparentColor = System.Drawing.Color.Fuchsia;
            // ImageSize is set first because AddImageStrip splits the strip into cells of that
            // size, left to right: a 64 by 16 strip gives four images.
            imageCollection.AddImageStrip(TaldaVo.Drawing.ResourceHelper.LoadBitamp(assemblyType, imageName));
            return imageCollection;
        }

        public static System.Drawing.Image GetImageTransparentFuchsia(System.Type assemblyType, string imageName)
        {
            System.Drawing.Bitmap bitmap = TaldaVo.Drawing.ResourceHelper.LoadBitamp(assemblyType, imageName);
            // MakeTransparent alters the loaded bitmap in place, so every pixel of exactly
            // Color.Fuchsia is transparent in the returned image.
            bitmap.MakeTransparent(Color.Fuchsia);
            return bitmap;
        }
    }
}
