/*
 * Translates a fetch condition operator into the matching condition operator of the service proxy,
 * with one case for each supported value. Most names match one to one, but the seven-day operators
 * become Last7Days and Next7Days. Any value that has no case raises a plain Exception that names
 * it.
 */
using System;
using ralviro.CRM.Fetch;
using ConditionOperator = FetchXmlWizard.LocalCrmService3.ConditionOperator;

namespace FetchXmlWizard {
  static class FetchXmlToQueryExpressionHelper {

    /// <summary>
    /// Each case matches on the enum member rather than casting its number, so the result does not
    /// depend on how either enum numbers its members.
    /// </summary>
    public static ConditionOperator ConvertConditionOperator(FetchConditionOperator fetchConditionOperator) {
      switch (fetchConditionOperator) {
          case FetchConditionOperator.Between:
              return ConditionOperator.Between;
          // The equality and comparison operators keep the same member names on both sides.
          case FetchConditionOperator.Equal:
              return ConditionOperator.Equal;
          case FetchConditionOperator.EqualBusinessId:
              return ConditionOperator.EqualBusinessId;
          // The user and business-unit operators carry no operand of their own here, and only the
          // operator is mapped.
          case FetchConditionOperator.EqualUserId:
              return ConditionOperator.EqualUserId;
          case FetchConditionOperator.GreaterEqual:
              return ConditionOperator.GreaterEqual;
          case FetchConditionOperator.GreaterThan:
              return ConditionOperator.GreaterThan;
          case FetchConditionOperator.In:
              return ConditionOperator.In;
          // Fixed relative periods (last month, week and year) map by name.
          case FetchConditionOperator.LastMonth:
              return ConditionOperator.LastMonth;
          // The fetch name spells out "Seven" while the target member uses the digit, so a
          // name-based Enum.Parse of LastSevenDays would throw; this case and NextSevenDays have
          // to be mapped explicitly.
          case FetchConditionOperator.LastSevenDays:
              return ConditionOperator.Last7Days;
          case FetchConditionOperator.LastWeek:
              return ConditionOperator.LastWeek;
          // The counted periods (hours, days, weeks, months, years) map to members of the same
          // name; the count itself is not part of the operator.
          case FetchConditionOperator.LastXDays:
              return ConditionOperator.LastXDays;
          case FetchConditionOperator.LastXHours:
              return ConditionOperator.LastXHours;
          case FetchConditionOperator.LastXMonths:
              return ConditionOperator.LastXMonths;
          case FetchConditionOperator.LastXWeeks:
              return ConditionOperator.LastXWeeks;
          case FetchConditionOperator.LastXYears:
              return ConditionOperator.LastXYears;
          case FetchConditionOperator.LastYear:
              return ConditionOperator.LastYear;
          // Like and NotLike map directly; any wildcard characters belong to the condition's
          // value, not to the operator.
          case FetchConditionOperator.Like:
              return ConditionOperator.Like;
          case FetchConditionOperator.LessEqual:
              return ConditionOperator.LessEqual;
          case FetchConditionOperator.LessThan:
              return ConditionOperator.LessThan;
          // The future periods mirror the past ones, including the seven-day spelling difference
          // handled below.
          case FetchConditionOperator.NextMonth:
              return ConditionOperator.NextMonth;
          case FetchConditionOperator.NextSevenDays:
              return ConditionOperator.Next7Days;
          case FetchConditionOperator.NextWeek:
              return ConditionOperator.NextWeek;
          case FetchConditionOperator.NextXDays:
              return ConditionOperator.NextXDays;
          case FetchConditionOperator.NextXHours:
              return ConditionOperator.NextXHours;
          case FetchConditionOperator.NextXMonths:
              return ConditionOperator.NextXMonths;
          case FetchConditionOperator.NextXWeeks:
              return ConditionOperator.NextXWeeks;
          case FetchConditionOperator.NextXYears:
              return ConditionOperator.NextXYears;
          case FetchConditionOperator.NextYear:
              return ConditionOperator.NextYear;
          // The negated operators each map to the target's own Not member, not to a negation of
          // the positive one.
          case FetchConditionOperator.NotBetween:
              return ConditionOperator.NotBetween;
          case FetchConditionOperator.NotEqual:
              return ConditionOperator.NotEqual;
          case FetchConditionOperator.NotEqualBusinessId:
              return ConditionOperator.NotEqualBusinessId;
          case FetchConditionOperator.NotEqualUserId:
              return ConditionOperator.NotEqualUserId;
          case FetchConditionOperator.NotIn:
              return ConditionOperator.NotIn;
          case FetchConditionOperator.NotLike:
              return ConditionOperator.NotLike;
          // NotNull and Null take no operand.
          case FetchConditionOperator.NotNull:
              return ConditionOperator.NotNull;
          case FetchConditionOperator.Null:
              return ConditionOperator.Null;
          // The date comparisons (On, OnOrAfter, OnOrBefore) and the calendar shortcuts that
          // follow all map by identical name.
          case FetchConditionOperator.On:
              return ConditionOperator.On;
          case FetchConditionOperator.OnOrAfter:
              return ConditionOperator.OnOrAfter;
          case FetchConditionOperator.OnOrBefore:
              return ConditionOperator.OnOrBefore;
          case FetchConditionOperator.ThisMonth:
              return ConditionOperator.ThisMonth;
          case FetchConditionOperator.ThisYear:
              return ConditionOperator.ThisYear;
          case FetchConditionOperator.Today:
              return ConditionOperator.Today;
          case FetchConditionOperator.Tomorrow:
              return ConditionOperator.Tomorrow;
          case FetchConditionOperator.Yesterday:
              return ConditionOperator.Yesterday;
          // The concatenation appends the value's ToString, which is its member name, or its
          // number when the value is not a defined member.
          default:
              throw new Exception("Didn't find a match for FetchConditionOperator." + fetchConditionOperator);
      }
    }
  }
}
