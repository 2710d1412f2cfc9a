/*
 * Wraps a native pointer to a video capture capabilities response, reading its status and data and
 * disposing of it through the C wrapper's functions, each called with the held pointer.
 * FromPointer turns a zero pointer into null, so callers must check for null before use.
 */
using System.Runtime.InteropServices;
using GooglePlayGames.Native.Cwrapper;
using C = GooglePlayGames.Native.Cwrapper.VideoManager;

namespace GooglePlayGames.Native.PInvoke
{
  internal class GetCaptureCapabilitiesResponse : BaseReferenceHolder
  {
    internal GetCaptureCapabilitiesResponse(System.IntPtr selfPointer)
        : base(selfPointer)
    {
    }

    protected override void CallDispose(HandleRef selfPointer)
    {
        C.VideoManager_GetCaptureCapabilitiesResponse_Dispose(SelfPtr());
    }

    internal CommonErrorStatus.ResponseStatus GetStatus() {
        
        return C.VideoManager_GetCaptureCapabilitiesResponse_GetStatus(SelfPtr());
      }

    internal bool RequestSucceeded() {
        
        // Any status above zero counts as success; zero and negative statuses count as failure.
        return GetStatus() > 0;
      }

    internal NativeVideoCapabilities GetData() {
        
        return NativeVideoCapabilities.FromPointer(C.VideoManager_GetCaptureCapabilitiesResponse_GetVideocapabilities(SelfPtr()));
      }

    internal static GetCaptureCapabilitiesResponse FromPointer(System.IntPtr pointer)
        {
            // A zero native pointer means no response, so no wrapper is created.
            if (pointer.Equals(System.IntPtr.Zero))
            {
                return null;
            }
            return new GetCaptureCapabilitiesResponse(pointer);
        }
  }
}
