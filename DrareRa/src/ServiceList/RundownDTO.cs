using AutoMapper;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DrareRa.ServiceList
{
    /// <summary>
    /// Describes the xml format orders of the ServiceList. Meant only for serialization.
    /// </summary>
    [Serializable]
    [XmlType("ServiceList")]
    public class RundownDTO
    {
        public string Version { get; set; } = DrareRaApp.CurrentVersion;

        [XmlArray("ServiceItems")]
        public List<RundownItemDTO> Items { get; set; }
    }

    /// <summary>
    /// AutoMapper Helper
    /// </summary>
    public class ServiceItemMappingProfile : Profile
    {
        /// <summary>
        /// Maps both ways between the rundown and its XML form, matched by property names.
        /// </summary>
        public ServiceItemMappingProfile()
        {
            CreateMap<Rundown, RundownDTO>()
                .ReverseMap();
        }
    }
}
