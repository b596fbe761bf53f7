/*
 * Declares two plain value structs: activation results, with fields marked for data-contract
 * serialization, and the fields of a registration form.
 */
using System;
using System.Runtime.Serialization;

namespace DrareRa
{
    public struct ActivateResults
    {
        // Type that is serialized
        [DataMember()] public bool ActivationSuccess;
        [DataMember()] public String ErrorMessage;
        [DataMember()] public String ActivationKey;
    }

    public struct RegistrationFields
    {
        public string Name;
        public string Church;
        public string Location;
        public int HearAbout;
    }
}
