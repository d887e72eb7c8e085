using System;

namespace Hoops.Util
{
    public static class UtcTime
    {
        /// <summary>
        /// Whole seconds of UTC time since 1970.
        /// </summary>
        public static int Now
        {
            get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
        }
    }
}
