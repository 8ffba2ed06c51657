// Stand-in for the host application's MPP library: the value types that tasks and resources hand
// back, with their text as the chat answers show it.
using System;
using System.Globalization;

namespace Velvario.MPPPCL.Mpp
{
    public enum MPPStatusTypeEnum
    {
        Complete,
        OnSchedule,
        Late,
        FutureTask
    }

    public class MPPFlag
    {
        public bool Bool { get; }

        public MPPFlag(bool value)
        {
            Bool = value;
        }
    }

    public class MPPStatus
    {
        public MPPStatusTypeEnum StatusType { get; }

        public MPPStatus(MPPStatusTypeEnum statusType)
        {
            StatusType = statusType;
        }
    }

    public class MPPResourceType
    {
        public MPPResourceTypeEnum ResourceType { get; }

        public MPPResourceType(MPPResourceTypeEnum resourceType)
        {
            ResourceType = resourceType;
        }
    }

    public class MPPDate
    {
        private readonly MPPFile m_File;
        private readonly DateTime m_Value;

        public MPPDate(MPPFile file, DateTime value)
        {
            m_File = file;
            m_Value = value;
        }

        public DateTime Date => m_Value.Date;

        public override string ToString()
        {
            return m_Value.ToString(m_File.ProjectHeader.DateFormat, CultureInfo.InvariantCulture);
        }
    }

    public class MPPDuration
    {
        private readonly double m_Days;

        public MPPDuration(double days)
        {
            m_Days = days;
        }

        public override string ToString()
        {
            return m_Days.ToString("0.##", CultureInfo.InvariantCulture) + " days";
        }
    }

    public class MPPCost
    {
        private readonly MPPFile m_File;

        public double Cost { get; }

        public MPPCost(MPPFile file, double cost)
        {
            m_File = file;
            Cost = cost;
        }

        public override string ToString()
        {
            return m_File.CurrencySettings.CurrencySymbol + Cost.ToString("N2", CultureInfo.InvariantCulture);
        }
    }

    public class MPPPercent
    {
        public double Percent { get; }

        public MPPPercent(double percent)
        {
            Percent = percent;
        }

        public bool IsCompleted => Percent >= 100;

        public override string ToString()
        {
            return Percent.ToString("0.##", CultureInfo.InvariantCulture) + "%";
        }
    }

    public class MPPWork
    {
        /// <summary>
        /// In hours.
        /// </summary>
        public double Work { get; }

        public MPPWork(double hours)
        {
            Work = hours;
        }

        public TimeSpan Span()
        {
            return TimeSpan.FromHours(Work);
        }

        public override string ToString()
        {
            return Work.ToString("0.##", CultureInfo.InvariantCulture) + " hrs";
        }
    }
}
