/*
 * Declares the empty class that spotaxas names as its metadata type, contributing no annotations.
 */
using ESPORT.Enums;
using System.ComponentModel.DataAnnotations;

namespace ESPORT.DataModel
{
    public class spotaxasExtended
    {
        public spotaxasExtended()
        {

        }
    }
}
