using System;
using DotNetNuke.Data;
using DotNetNuke.Services.Scheduling;

namespace EvriRen.Modules.LanraVexnews.Library
{
    /// <summary>The module's scheduled tasks, in the platform's schedule.</summary>
    public static class SchedulerHelper
    {
        /// <summary>The schedule id of the task whose type (with or without its assembly) is typeName; 0 when none.</summary>
        public static int GetSchedulerId(string typeName)
        {
            object id = DataProvider.Instance().ExecuteScalar(
                "SELECT ScheduleID FROM Schedule WHERE TypeFullName = @p0 OR substr(TypeFullName, 1, length(@p1)) = @p1 ORDER BY ScheduleID LIMIT 1",
                typeName, typeName + ",");
            return id == null ? 0 : Convert.ToInt32(id);
        }

        /// <summary>
        /// A new enabled task that runs every timeLapse minutes. The platform stand-in's schedule
        /// item has no retry interval, so retryTimeLapse is not kept.
        /// </summary>
        public static ScheduleItem CreateScheduleItem(string typeName, string typeFullName, int timeLapse, int retryTimeLapse)
        {
            return new ScheduleItem
            {
                FriendlyName = typeName,
                TypeFullName = typeFullName,
                TimeLapse = timeLapse,
                TimeLapseMeasurement = "m",
                Enabled = true
            };
        }
    }
}
