// The COM interface IWebBrowser2 of the Windows web browser control (exdisp.h), as the type
// library import SHDocVw names it; only the members the parts call, bound late by DISPID.
using System.Runtime.InteropServices;

namespace SHDocVw
{
    [ComImport, Guid("D30C1661-CDAF-11D0-8A3E-00C04FC9E26E"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWebBrowser2
    {
        [DispId(500)]
        void Navigate2(ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers);

        [DispId(551)]
        bool Silent { get; set; }
    }
}
