// Stand-in for the host application's MPP library: an MPPFile reads a project from a plain JSON
// file in place of an .mpp file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace Velvario.MPPPCL.Mpp
{
    [JsonObject(MemberSerialization.OptIn)]
    public class MPPFile
    {
        [JsonProperty]
        public ProjectHeader ProjectHeader { get; set; } = new ProjectHeader();

        [JsonProperty]
        public CurrencySettings CurrencySettings { get; set; } = new CurrencySettings();

        [JsonProperty]
        public RiskManagement RiskManagement { get; set; } = new RiskManagement();

        [JsonProperty("Tasks")]
        private List<Task> m_Tasks = new List<Task>();

        [JsonProperty("Resources")]
        private List<Resource> m_Resources = new List<Resource>();

        [JsonProperty("Assignments")]
        private List<ResourceAssignment> m_Assignments = new List<ResourceAssignment>();

        public MPPFile(string path)
        {
            JsonConvert.PopulateObject(File.ReadAllText(path), this);
            m_Tasks.ForEach(task => task.ParentFile = this);
            m_Resources.ForEach(resource => resource.ParentFile = this);
            foreach (var assignment in m_Assignments)
            {
                assignment.Task = m_Tasks.First(task => task.UniqueID == assignment.TaskUniqueID);
                assignment.Resource = m_Resources.First(resource => resource.ID == assignment.ResourceID);
            }
        }

        /// <summary>
        /// The project summary task, the one with UniqueID 0.
        /// </summary>
        public Task ProjectTask => m_Tasks.First(task => task.UniqueID == 0);

        public IEnumerable<Task> GetAllTasks() => m_Tasks;

        public IEnumerable<Resource> GetAllResources() => m_Resources;

        public IEnumerable<ResourceAssignment> GetAllAssignments() => m_Assignments;
    }

    public class ProjectHeader
    {
        public DateTime StartDate { get; set; }

        public DateTime FinishDate { get; set; }

        [JsonProperty]
        internal string DateFormat { get; set; } = "yyyy-MM-dd";
    }

    public class CurrencySettings
    {
        [JsonProperty]
        internal string CurrencyCode { get; set; }

        public string CurrencySymbol { get; set; }

        /// <summary>
        /// The English name of the currency whose ISO code the file holds.
        /// </summary>
        public string getCurrencyName()
        {
            return CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                .Select(culture => new RegionInfo(culture.Name))
                .First(region => region.ISOCurrencySymbol == CurrencyCode).CurrencyEnglishName;
        }
    }

    public class RiskManagement
    {
        public bool Enabled { get; set; }

        /// <summary>
        /// The custom field that holds the tasks' risk levels; -1 when there is none.
        /// </summary>
        public int RiskFieldId { get; set; } = -1;

        public string[] GetDefaultRiskLevels()
        {
            return new[] { "Low", "Medium", "High" };
        }
    }

    public static class MPPFields
    {
        public static object GetTaskPropertyValue(int fieldId, Task task)
        {
            object value;
            task.Fields.TryGetValue(fieldId, out value);
            return value;
        }
    }
}
