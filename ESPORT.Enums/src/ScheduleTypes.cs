/*
 * Schedule kinds numbered 0 to 17 without gaps. Each number is written out, so reordering the
 * lines leaves stored values unchanged. The members carry no Display or Description labels.
 */
using ESPORT.Attributes;
using System.ComponentModel.DataAnnotations;

namespace ESPORT.Enums
{
    /// <summary>
    /// Representa o tipo de marcação de aulas
    /// </summary>
    [WebServiceIncluded]
    public enum ScheduleTypes
    {
        GroupClasses = 0,
        ScheduleClasses = 1,
        CompensationClasses = 2,
        PackageSchedules = 3,
        GymSchedule = 4,
        EvaluationSchedule = 5,
        ReservationSchedule = 6,
        WaitingListSchedule = 7,
        CheckIn = 8,
        Evaluation = 9,
        Group = 10,
        Gym = 11,
        HORARIO = 12,
        Planner = 13,
        PlayersSelection = 14,
        Scheduled = 15,
        General = 16,
        National = 17,
    }
}
