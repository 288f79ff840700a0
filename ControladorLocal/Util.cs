/*
 * Holds process-wide static login state, written by ControleDeAcesso and read by ControladorBase,
 * plus time helpers.
 */
using System;

namespace ControladorLocal
{
    public static class Util
    {
        // Propriedade estática para armazenar o token global
        public static string token { get; set; }
        public static string emailReautenticar { get; set; }
        public static string senhaReautenticar { get; set; }

        public static DateTime HoraAtualBrasilia()
        {
            DateTime utcNow = DateTime.UtcNow;
            // Uses a Windows zone id and throws if the machine can't resolve it.
            TimeZoneInfo brasiliaTimeZone = TimeZoneInfo.FindSystemTimeZoneById("E. South America Standard Time");

            return TimeZoneInfo.ConvertTimeFromUtc(utcNow, brasiliaTimeZone);
        }

        public static DateTime AlterarTime(DateTime dateTime, int hours, int minutes, int seconds, int milliseconds)
        {
            // Keeps the date and Kind and replaces the time. For example, 23, 59, 0, 0 gives the
            // last minute of that day. Out-of-range values throw.
            return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, hours, minutes, seconds, milliseconds, dateTime.Kind);
        }
    }
}
