/*
 * Carries the outcome of a licence activation. Only members marked DataMember take part in
 * data-contract serialization, so LoginRequired and Licence are left out.
 */
using System.Runtime.Serialization;

namespace DrareRa.ProActivation;

[DataContract]
public struct ActivateResults
{
    [DataMember]
    public bool ActivationSuccess { get; set; }

    [DataMember]
    public string ErrorMessage { get; set; }

    public bool LoginRequired { get; set; }

    [DataMember]
    public string LicenceKey { get; set; }

    public LicenceData Licence { get; set; }
}
