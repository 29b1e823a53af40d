using DAL.Interfaces;

namespace BLL.Services;

/// <summary>
/// FlatController takes it beside Quartz's IScheduler; no job is scheduled through it yet.
/// </summary>
public class SheduleService : ISheduleService
{
}
