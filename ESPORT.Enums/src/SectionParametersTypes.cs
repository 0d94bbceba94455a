/*
 * Lists the settings a portal section can carry. Each member's Description holds a short lowercase
 * key that ends in an equals sign, the form a key takes in a key=value setting. Numbers run from 1
 * to 31 without gaps, so 0 names no parameter.
 */
using ESPORT.Attributes;
using System.ComponentModel;

namespace ESPORT.Enums
{
    [WebServiceIncluded]
    public enum SectionParametersTypes
    {
        /// <summary>
        /// Because every key ends with its own equals sign, no key is a prefix of another; for
        /// example, min= and minmsg= differ at their fourth character.
        /// </summary>
        [Description("container=")]
        ContainerWidth = 1,
        [Description("customactivities=")]
        CustomActivities = 2,
        [Description("customtickets=")]
        CustomTickets = 3,
        [Description("favorites=")]
        Favorites = 4,
        [Description("menutransp=")]
        TransparentMenu = 5,
        [Description("googlemaps=")]
        GoogleMapsOptions = 6,
        [Description("aulasgrupo=")]
        GroupClasses = 7,
        [Description("salaexec=")]
        Exercises = 8,
        [Description("classes=")]
        Classes = 9,
        [Description("showlogoff=")]
        ShowWhenLoggedOff = 10,
        [Description("showlogin=")]
        ShowWhenLoggedIn = 11,
        [Description("margintop=")]
        MarginTop = 12,
        [Description("marginbottom=")]
        MarginBottom = 13,
        [Description("wlcmsg=")]
        WelcomeMsg = 14,
        [Description("btntext=")]
        ButtonTopBanner = 15,
        [Description("showbtnlogoff=")]
        ShowBtnWhenLoggedOff = 16,
        [Description("cookiemng=")]
        ShowCookiesManagement = 17,
        [Description("min=")]
        MinValue = 18,
        [Description("max=")]
        MaxValue = 19,
        [Description("minmsg=")]
        MinMessage = 20,
        [Description("midmsg=")]
        MidMessage = 21,
        [Description("maxmsg=")]
        MaxMessage = 22,
        [Description("prof=")]
        ByProfessional = 23,
        [Description("hs=")]
        HalfSized = 24,
        [Description("rnd=")]
        Rounded = 25,
        [Description("vesc=")]
        VerticalSchedules = 26,
        [Description("nol=")]
        NumberOfLines = 27,
        [Description("showcbtn=")]
        ShowButton = 28,
        [Description("ttl=")]
        TTL = 29,
        [Description("daysbefore=")]
        DaysBefore = 30,
        /// <summary>
        /// IndicatorsToShow 31 is the highest number. A new parameter needs its own number and a
        /// key that ends in an equals sign and differs from every key here.
        /// </summary>
        [Description("indicators=")]
        IndicatorsToShow = 31
    }
}
