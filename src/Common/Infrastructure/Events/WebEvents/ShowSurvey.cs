/*
 * Prism event with no payload asking for the survey.
 */
using Prism.Events;

namespace Common.Infrastructure.Events.WebEvents
{
    public class ShowSurvey : PubSubEvent
    {
    }
}
