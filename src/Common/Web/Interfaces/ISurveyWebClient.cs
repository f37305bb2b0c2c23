/*
 * Contract raising a parameterless event when the survey reports success.
 */
using System;

namespace Common.Web.Interfaces
{
    public interface ISurveyWebClient
    {
        event Action Success;
    }
}
