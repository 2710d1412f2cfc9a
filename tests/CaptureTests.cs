/*
 * Checks how GetCaptureCapabilitiesResponse wraps a native pointer. A zero pointer gives null. For
 * a pointer registered in VideoManager.responses, the paired status decides RequestSucceeded,
 * GetData gives the paired handle or null, and Dispose removes the entry.
 */
using System;
using GooglePlayGames.Native.Cwrapper;
using GooglePlayGames.Native.PInvoke;
using Xunit;

public class CaptureTests {

    [Fact]
    public void ZeroPointerGivesNoResponse() {
        Assert.Null(GetCaptureCapabilitiesResponse.FromPointer(IntPtr.Zero));
    }

    [Fact]
    public void PositiveStatusSucceedsWithItsCapabilitiesAndIsReleasedOnce() {
        VideoManager.responses[(IntPtr)0x10] = (CommonErrorStatus.ResponseStatus.VALID, (IntPtr)0x20);
        var response = GetCaptureCapabilitiesResponse.FromPointer((IntPtr)0x10);
        Assert.True(response.RequestSucceeded());
        Assert.Equal((IntPtr)0x20, response.GetData().SelfPtr().Handle);
        response.Dispose();
        Assert.False(VideoManager.responses.ContainsKey((IntPtr)0x10));
        // A second Dispose must not throw, since xUnit fails the test on any exception.
        response.Dispose();
    }

    [Fact]
    public void NegativeStatusFails() {
        VideoManager.responses[(IntPtr)0x30] = (CommonErrorStatus.ResponseStatus.ERROR_TIMEOUT, IntPtr.Zero);
        var response = GetCaptureCapabilitiesResponse.FromPointer((IntPtr)0x30);
        Assert.False(response.RequestSucceeded());
        Assert.Null(response.GetData());
        response.Dispose();
    }
}
