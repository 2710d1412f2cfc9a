// Stand-in for the Play Games native layer (not its code): capture-capabilities responses live in
// a table that a host or test fills, by pointer, in place of native memory.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace GooglePlayGames.Native.Cwrapper {

    public static class CommonErrorStatus {

        /// <summary>
        /// Positive values succeed, negative ones fail.
        /// </summary>
        public enum ResponseStatus { VALID = 1, VALID_BUT_STALE = 2, ERROR_INTERNAL = -1, ERROR_TIMEOUT = -2 }
    }

    public static class VideoManager {

        /// <summary>
        /// Stand-in table of native responses: status and capabilities pointer by response pointer.
        /// </summary>
        public static readonly Dictionary<IntPtr, (CommonErrorStatus.ResponseStatus status, IntPtr capabilities)> responses =
            new Dictionary<IntPtr, (CommonErrorStatus.ResponseStatus, IntPtr)>();

        /// <summary>
        /// Releases the response; releasing one that is not there fails, as a double free would.
        /// </summary>
        public static void VideoManager_GetCaptureCapabilitiesResponse_Dispose(HandleRef self) {
            if (!responses.Remove(self.Handle)) {
                throw new InvalidOperationException("no native response at " + self.Handle);
            }
        }

        public static CommonErrorStatus.ResponseStatus VideoManager_GetCaptureCapabilitiesResponse_GetStatus(HandleRef self) {
            return responses[self.Handle].status;
        }

        public static IntPtr VideoManager_GetCaptureCapabilitiesResponse_GetVideocapabilities(HandleRef self) {
            return responses[self.Handle].capabilities;
        }
    }
}
