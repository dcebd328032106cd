/*
 * Plain enumerations for purchase outcomes, native ad kind, ad screen placement and gender;
 * AdPosition fixes explicit values, the others number from zero.
 */
using NativeDialogModes;

namespace GoogleMobileAds.Api
{
    public enum PurchaseResolutionType
    {
        Failure,
        Success,
        Cancelled,
        InvalidProduct
    }

    public enum NativeAdType
    {
        CustomTemplate
    }

    public enum AdPosition
    {
        Top = 0,
        Bottom = 1,
        TopLeft = 2,
        TopRight = 3,
        BottomLeft = 4,
        BottomRight = 5
    }

    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
