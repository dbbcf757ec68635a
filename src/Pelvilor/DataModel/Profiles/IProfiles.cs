/*
 * Profile table keyed by name that also carries one material's E, Fy and Fu and a profile type;
 * SetMaterial takes new fy and fu values.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Pelvilor.DataModel.Profiles;

using static Pelvilor.DataModel.Profiles.ProfileType;

namespace Pelvilor.DataModel.Profiles
{
    public interface IProfiles : IDictionary<string, ProfileChars>
    {
        double E { get; }

        double Fy { get; }

        double Fu { get; }

        ProfileType Type { get; }

        void SetMaterial(double fy, double fu);
    }
}
