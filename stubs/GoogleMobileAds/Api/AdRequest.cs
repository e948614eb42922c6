// Stands in for the rest of the Google Mobile Ads plugin: an ad request and what it carries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";
        readonly List<string> testDevices = new List<string>(), keywords = new List<string>();
        readonly Dictionary<string, string> extras = new Dictionary<string, string>();
        Gender? gender;
        DateTime? birthday;
        bool? childDirected;

        public override string ToString()
        {
            return "test devices " + string.Join(", ", testDevices) + "; keywords " + string.Join(", ", keywords)
                + "; gender " + gender + "; birthday " + birthday?.ToString("yyyy-MM-dd") + "; child-directed " + childDirected
                + "; extras " + string.Join(", ", extras.Select(extra => extra.Key + "=" + extra.Value));
        }

        public class Builder
        {
            readonly AdRequest request = new AdRequest();

            public Builder AddTestDevice(string deviceId)
            {
                request.testDevices.Add(deviceId);
                return this;
            }

            public Builder AddKeyword(string keyword)
            {
                request.keywords.Add(keyword);
                return this;
            }

            public Builder SetGender(Gender gender)
            {
                request.gender = gender;
                return this;
            }

            public Builder SetBirthday(DateTime birthday)
            {
                request.birthday = birthday;
                return this;
            }

            public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
            {
                request.childDirected = tagForChildDirectedTreatment;
                return this;
            }

            public Builder AddExtra(string key, string value)
            {
                request.extras[key] = value;
                return this;
            }

            public AdRequest Build()
            {
                // Hands back the builder's own request, where the plugin's Build makes a new
                // AdRequest, so later builder calls still change a request already built.
                return request;
            }
        }
    }

    public enum AdSize
    {
        SmartBanner
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }
}
