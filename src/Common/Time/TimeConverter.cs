/*
 * Converts between DateTime and whole Unix seconds, the long form the API models use. The nullable
 * overloads pass null through unchanged.
 */
namespace Common.Time;

public static class TimeConverter
{
    public static long DateTimeToUnixSeconds(DateTime dateTime)
    {
        // Fractions are truncated toward zero and Kind is ignored. For example, 20454 whole days
        // past the epoch gives 1767225600.
        return (long)(dateTime - DateTime.UnixEpoch).TotalSeconds;
    }

    public static long? DateTimeToUnixSeconds(DateTime? dateTime)
    {
        return dateTime == null ? null : DateTimeToUnixSeconds(dateTime.Value);
    }

    public static DateTime UnixSecondsToDateTime(long seconds)
    {
        return DateTime.UnixEpoch.AddSeconds(seconds);
    }

    public static DateTime? UnixSecondsToDateTime(long? seconds)
    {
        return seconds == null ? null : UnixSecondsToDateTime(seconds.Value);
    }
}
