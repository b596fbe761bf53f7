/*
 * Holds a window Handle plus optional Window and Parent handles, each IntPtr.Zero unless a
 * constructor sets it.
 */
namespace DrareRa.Libraries.PowerPoint
{
    /// <summary>
    /// Used to store information about a PowerPoint window or Handle 
    /// </summary>
    public class PPTHandle()
    {
        public IntPtr Window { get; private set; } = IntPtr.Zero;
        public IntPtr Parent { get; private set; } = IntPtr.Zero;
        public IntPtr Handle { get; private set; } = IntPtr.Zero;

        public PPTHandle(IntPtr handle) 
            : this() 
        {
            Handle = handle;
        }

        /// <summary>
        /// Chains through the one-handle constructor, so Handle is set before Window and Parent.
        /// </summary>
        public PPTHandle(IntPtr window, IntPtr parent, IntPtr handle) 
            : this(handle) 
        {
            Window = window;
            Parent = parent;
        }
    }
}
