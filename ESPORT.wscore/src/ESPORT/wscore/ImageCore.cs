/*
 * Returns one section image for the id and request through an ImageLoader created and disposed
 * within the call.
 */
using ESPORT.BLLv3.Images;
using ESPORT.Contracts;

namespace ESPORT.wscore
{
    public class ImageCore
    {
        public SectionImage Read(string id, ImageInputParameters request)
        {
            SectionImage result = null;

            using (ImageLoader images = new ImageLoader())
            {
                result = images.GetImage(id, request);
            }

            return result;
        }
    }
}
