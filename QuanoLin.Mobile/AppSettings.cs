/*
 * App-wide constants: the date display format, a one-day cache lifetime, the count of
 * personalization images, the earliest date claim filters allow, and benefit card and
 * forgot-password settings.
 */
using System;

namespace QuanoLin.Mobile
{
    public static class AppSettings
    {
        /// <summary>
        /// Custom .NET date pattern: day without a leading zero, abbreviated month name, four-digit
        /// year.
        /// </summary>
        public const string DefaultDateFormat = "d-MMM-yyyy";

        public const int CacheValidLengthDays = 1;

        public const int TotalPersonalizationImages = 5;

        public static readonly DateTime MinDateTimeForFilters = new DateTime(2000, 1, 1);

        public static class BenefitCard
        {
            public const string LogoImagePath = "resource://QuanoLin.Mobile.Images.symefen.png";

            public const string PolicyWebSite = "www.quanolin.com";

            public const string ProviderSupportNumber = "1-800-555-0199";
        }

        public static class ForgotPassword
        {
            public const bool LinkToWebsite = false;

            public const string ForgotPasswordLink = "https://www.quanolin.com/forgot-password";
        }
    }
}
