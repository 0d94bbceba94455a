/*
 * Social networks numbered 0 to 8 without gaps, each number written out, with no display labels.
 */
using System.ComponentModel.DataAnnotations;

namespace ESPORT.Enums
{
    public enum SocialMediaTypes
    {
        Facebook = 0,
        Instagram = 1,
        Twitter = 2,
        GooglePlus = 3,
        Pinterest = 4,
        Vimeo = 5,
        Linkedin = 6,
        Youtube = 7,
        Microsoft = 8,
    }

}
