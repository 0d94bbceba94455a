/*
 * Layout kinds for portal sections, stored as short. Content layouts run from 1 to 23 without
 * gaps. Menu, footer and payment-method layouts sit from 86 to 97, leaving 92 and 93 unused, and
 * Layout and UserContent take 98 and 99.
 */
using ESPORT.Attributes;

namespace ESPORT.Enums
{
    [WebServiceIncluded]
    public enum PortalSectionLayout : short
    {
        FixedBackground = 1,
        Slider = 2,
        Boxes = 3,
        Cards = 4,
        List = 5,
        Promo = 6,
        DocumentPreview = 7,
        Login = 8,
        AboutYou = 9,
        Register = 10,
        Password = 11,
        RegisterAboutYou = 12,
        Favorites = 13,
        Map = 14,
        PaymentSuccess = 15,
        PaymentFailure = 16,
        SectionTitleFooter = 17,
        CardWithImage = 18,
        CardWithText = 19,
        ImageCards = 20,
        SliderSideText = 21,
        CardWithImage4 = 22,
        VerticalWithBackground = 23,

        MenuCentered = 86,
        FooterCompanyPaymentMethods = 87,
        PaymentMethods_White = 88,
        PaymentMethods_Black = 89,
        FooterText = 90,
        FooterCompanyNews = 91,
        MenuSingleBar = 94,
        MenuTwoBars = 95,
        UserMenuFixed = 96,
        UserMenuPopup = 97,

        /// <summary>
        /// Layout 98 and UserContent 99 have the same numbers and names as the matching members of
        /// PortalSectionType.
        /// </summary>
        Layout = 98,

        UserContent = 99
    }
}
