/*
 * Returns a new random GUID as 32 lowercase hex digits.
 */
namespace VELMENEX {
    using System;
    public class Guid {
        public static string New() {
            return System.Guid.NewGuid().ToString("n");
        }
    }
}
