// Stand-in for NBioBSPCOMLib.NBioBSP, the NITGEN fingerprint COM object. The access-control parts
// only hold it (BioKSPDevice.BioAPI); they call none of its members.
namespace NBioBSPCOMLib
{
    public class NBioBSP
    {
    }
}
