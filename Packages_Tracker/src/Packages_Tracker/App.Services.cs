using Classes;

namespace Packages_Tracker
{
    public static partial class App
    {
        /// <summary>The form values of Amazon's one-time-code step, set when its sign-in asks for a code; null otherwise.</summary>
        public static AmazonOTPParameters amazonOTPParameters;
    }
}
