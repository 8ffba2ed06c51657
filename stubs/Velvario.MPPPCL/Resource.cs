// Stand-in for the host application's MPP library: resources and assignments as the JSON project
// file holds them, with a resource's work and peak units worked out from its assignments.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Velvario.MPPPCL.Mpp
{
    public enum MPPResourceTypeEnum
    {
        WORK,
        MATERIAL,
        COST
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class Resource
    {
        [JsonProperty]
        public int ID { get; set; }

        [JsonProperty]
        public string Name { get; set; }

        [JsonProperty]
        public string EmailAddress { get; set; }

        [JsonProperty("Type")]
        private MPPResourceTypeEnum m_Type;
        [JsonProperty("MaxUnits")]
        private double m_MaxUnits = 100;

        internal MPPFile ParentFile { get; set; }

        /// <summary>
        /// A blank row: the file holds it without a name.
        /// </summary>
        public bool IsNull => Name == null;

        public MPPResourceType Type => new MPPResourceType(m_Type);

        public MPPPercent MaxUnits => new MPPPercent(m_MaxUnits);

        public MPPWork Work => new MPPWork(Assignments.Sum(ra => ra.Work.Work));

        /// <summary>
        /// The largest sum of units at any one moment: the most that the assignments running
        /// when one of them starts add up to.
        /// </summary>
        public MPPPercent Peak
        {
            get
            {
                var assignments = Assignments.ToArray();
                return new MPPPercent(assignments.Select(a => assignments.Where(b => b.Task.m_Start <= a.Task.m_Start && a.Task.m_Start <= b.Task.m_Finish).Sum(b => b.Units)).DefaultIfEmpty(0).Max());
            }
        }

        private IEnumerable<ResourceAssignment> Assignments => ParentFile.GetAllAssignments().Where(ra => ra.Resource == this);

        public bool IsWork()
        {
            return m_Type == MPPResourceTypeEnum.WORK;
        }
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class ResourceAssignment
    {
        [JsonProperty]
        internal int TaskUniqueID { get; set; }

        [JsonProperty]
        internal int ResourceID { get; set; }

        /// <summary>
        /// In percent: 100 is one resource full time.
        /// </summary>
        [JsonProperty]
        internal double Units { get; set; } = 100;

        [JsonProperty("Work")]
        private double m_Work;

        public MPPWork Work => new MPPWork(m_Work);

        internal Task Task { get; set; }

        public Resource Resource { get; internal set; }
    }
}
