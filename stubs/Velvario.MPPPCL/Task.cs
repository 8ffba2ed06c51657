// Stand-in for the host application's MPP library: a task as the JSON project file holds it, with
// its status and assignments worked out from that.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Velvario.MPPPCL.Mpp
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Task
    {
        [JsonProperty]
        public int UniqueID { get; set; }

        [JsonProperty]
        public string Name { get; set; }

        [JsonProperty]
        public int OutlineLevel { get; set; }

        [JsonProperty]
        public bool IsManual { get; set; }

        [JsonProperty("Summary")]
        private bool m_Summary;
        [JsonProperty("Critical")]
        private bool m_Critical;
        [JsonProperty("Milestone")]
        private bool m_Milestone;
        [JsonProperty("Start")]
        internal DateTime m_Start;
        [JsonProperty("Finish")]
        internal DateTime m_Finish;
        [JsonProperty("PercentComplete")]
        private double m_PercentComplete;
        [JsonProperty("Duration")]
        private double m_Duration;
        [JsonProperty("ActualDuration")]
        private double m_ActualDuration;
        [JsonProperty("RemainingDuration")]
        private double m_RemainingDuration;
        [JsonProperty("Work")]
        private double m_Work;
        [JsonProperty("ActualWork")]
        private double m_ActualWork;
        [JsonProperty("RemainingWork")]
        private double m_RemainingWork;
        [JsonProperty("Cost")]
        private double? m_Cost;
        [JsonProperty("ActualCost")]
        private double? m_ActualCost;
        [JsonProperty("RemainingCost")]
        private double? m_RemainingCost;

        /// <summary>
        /// Custom field values keyed by field id.
        /// </summary>
        [JsonProperty]
        internal Dictionary<int, object> Fields { get; set; } = new Dictionary<int, object>();

        public MPPFile ParentFile { get; internal set; }

        /// <summary>
        /// A blank row: the file holds it without a name.
        /// </summary>
        public bool IsNull => Name == null;

        public MPPFlag Summary => new MPPFlag(m_Summary);

        public MPPFlag Critical => new MPPFlag(m_Critical);

        public MPPFlag Milestone => new MPPFlag(m_Milestone);

        public MPPDate Start => new MPPDate(ParentFile, m_Start);

        public MPPDate Finish => new MPPDate(ParentFile, m_Finish);

        public MPPPercent PercentComplete => new MPPPercent(m_PercentComplete);

        public MPPDuration Duration => new MPPDuration(m_Duration);

        public MPPDuration ActualDuration => new MPPDuration(m_ActualDuration);

        public MPPDuration RemainingDuration => new MPPDuration(m_RemainingDuration);

        public MPPWork Work => new MPPWork(m_Work);

        public MPPWork ActualWork => new MPPWork(m_ActualWork);

        public MPPWork RemainingWork => new MPPWork(m_RemainingWork);

        /// <summary>
        /// Null when the file holds no cost for the task.
        /// </summary>
        public MPPCost Cost => GetCost(m_Cost);

        public MPPCost ActualCost => GetCost(m_ActualCost);

        public MPPCost RemainingCost => GetCost(m_RemainingCost);

        public IEnumerable<ResourceAssignment> ResourceAssignments => ParentFile.GetAllAssignments().Where(ra => ra.Task == this);

        public IEnumerable<string> ResourceNames => ResourceAssignments.Select(ra => ra.Resource.Name);

        public bool Unassigned => !ResourceAssignments.Any();

        public MPPStatus Status
        {
            get
            {
                if (PercentComplete.IsCompleted)
                {
                    return new MPPStatus(MPPStatusTypeEnum.Complete);
                }
                if (m_Start.Date > DateTime.Today)
                {
                    return new MPPStatus(MPPStatusTypeEnum.FutureTask);
                }
                // The date the task is complete through: its percent complete of the span from
                // start to finish.
                var completeThrough = m_Start.AddTicks((long)((m_Finish - m_Start).Ticks * m_PercentComplete / 100));
                return new MPPStatus(completeThrough < DateTime.Today ? MPPStatusTypeEnum.Late : MPPStatusTypeEnum.OnSchedule);
            }
        }

        private MPPCost GetCost(double? cost)
        {
            return cost == null ? null : new MPPCost(ParentFile, cost.Value);
        }
    }
}
