// Stand-in for the Play Games native layer (not its code): holders of native pointers.
using System;
using System.Runtime.InteropServices;

namespace GooglePlayGames.Native.PInvoke {

    /// <summary>
    /// Keeps a native pointer and releases it through CallDispose once.
    /// </summary>
    public abstract class BaseReferenceHolder : IDisposable {

        private readonly HandleRef _self;
        private bool _disposed;

        protected BaseReferenceHolder(IntPtr pointer) {
            _self = new HandleRef(this, pointer);
        }

        public HandleRef SelfPtr() => _self;

        protected abstract void CallDispose(HandleRef selfPointer);

        public void Dispose() {
            if (!_disposed) {
                _disposed = true;
                CallDispose(_self);
            }
        }
    }

    public class NativeVideoCapabilities : BaseReferenceHolder {

        private NativeVideoCapabilities(IntPtr pointer) : base(pointer) {
        }

        /// <summary>
        /// Nothing to release: in the stand-in the capabilities belong to their response.
        /// </summary>
        protected override void CallDispose(HandleRef selfPointer) {
        }

        public static NativeVideoCapabilities FromPointer(IntPtr pointer) {
            return pointer == IntPtr.Zero ? null : new NativeVideoCapabilities(pointer);
        }
    }
}
