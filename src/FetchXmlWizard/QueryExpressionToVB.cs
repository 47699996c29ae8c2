/*
 * Writes Visual Basic statements that build a QueryExpression from a FetchStatement, walking it
 * depth first. The distinct and paging settings come first, then the entity's columns, filter
 * tree, link entities with their filters and nested links, and finally its orders. Parts are
 * declared as numbered variables, with numbers from counters shared by the whole walk, and each
 * nested part is declared before the array that collects it. Parts with no query-expression
 * counterpart become VB comment lines starting with an apostrophe.
 */
using System;
using System.Collections.Generic;
using System.Text;
using FetchXmlWizard.LocalCrmService3;
using ralviro.CRM.Fetch;

namespace FetchXmlWizard
{
    /// <summary>
    /// Emits Visual Basic source that builds a QueryExpression equivalent to a fetch statement,
    /// part for part as QueryExpressionToCSharp does. Each instance should convert once.
    /// </summary>
    public class QueryExpressionToVB
    {
        private FetchStatement _query;
        /// <summary>
        /// The builder and the counters below carry over between calls, so a second Convert appends
        /// another copy after the first output, with the counters continuing.
        /// </summary>
        private StringBuilder s = new StringBuilder();
        /// <summary>
        /// Counters start at 1 and never reset. For example, conditions in the main filter and in a
        /// link's LinkCriteria become condition1, condition2 and condition3 with no clash.
        /// </summary>
        private int _linkEntityIndex = 1;
        private int _filterIndex = 1;
        private int _conditionIndex = 1;

        public QueryExpressionToVB(FetchStatement query)
        {
            _query = query;
        }

        public string Convert()
        {
            // The declaration always comes out, even when the statement has no entity.
            s.AppendLine("Dim query As New QueryExpression()");

            AddDistinct();
            AddPagingInfo();
            if (_query.Entity != null)
            {
                s.AppendLine();
                AddEntity(_query.Entity);
            }

            return s.ToString();
        }

        private void AddPagingInfo()
        {
            // Paging is written only for a positive page count and always starts at page 1.
            if (_query.PageCount > 0)
            {
                s.AppendLine();
                s.AppendLine("query.PageInfo = New PagingInfo()");
                s.AppendLine("query.PageInfo.Count = " + _query.PageCount);
                s.AppendLine("query.PageInfo.PageNumber = 1");
            }
        }

        private void AddDistinct()
        {
            if (_query.Distinct)
            {
                s.AppendLine("query.Distinct = True");
            }
        }

        private void AddEntity(FetchEntity entity)
        {
            // An empty or null name yields a VB comment line in place of the EntityName
            // assignment, and the rest is still written.
            if (string.IsNullOrEmpty(entity.EntityName))
            {
                s.AppendLine("'You haven't specified an entity name");
            }
            else
            {
                s.AppendLine("query.EntityName = \"" + entity.EntityName + "\"");
            }

            AddColumns(entity.Columns);

            if (entity.Filter != null)
            {
                AddFilter("query.Criteria", entity.Filter);
            }

            if ((entity.LinkEntities != null) && (entity.LinkEntities.Count > 0))
            {
                AddLinkEntities("query.LinkEntities", entity, entity.LinkEntities);
            }

            if ((entity.Orders != null) && (entity.Orders.Count > 0))
            {
                AddOrders(entity.Orders);
            }
        }

        /// <summary>
        /// A nested filter is declared with Dim first; query.Criteria and LinkCriteria already
        /// exist as properties and are only assigned.
        /// </summary>
        private void AddFilter(string varName, FetchFilter filter)
        {
            s.AppendLine();
            if (varName.Contains("."))
            {
                s.AppendLine(varName + " = New FilterExpression()");
            }
            else
            {
                s.AppendLine("Dim " + varName + " As New FilterExpression()");
            }

            // Any filter type other than Or comes out as And.
            if (filter.FilterType == FetchFilterType.Or)
            {
                s.AppendLine(varName + ".FilterOperator = LogicalOperator.Or");
            }
            else
            {
                s.AppendLine(varName + ".FilterOperator = LogicalOperator.And");
            }

            // Example: a filter with conditions a and b and a nested filter holding c gives Dim
            // condition1 and condition2 and their Conditions array, then filter1 with condition3
            // and its array, and last the Filters array holding filter1. Conditions are numbered
            // before nested filters.
            if ((filter.Conditions != null) && (filter.Conditions.Count > 0))
            {
                List<string> names = new List<string>();
                foreach (FetchCondition condition in filter.Conditions)
                {
                    string name = "condition" + _conditionIndex;
                    _conditionIndex += 1;
                    names.Add(name);

                    AddCondition(name, condition);
                }
                s.AppendLine();
                s.Append(varName + ".Conditions = New ConditionExpression() { ");
                s.Append(string.Join(", ", names.ToArray()));
                s.AppendLine(" }");
            }

            if ((filter.Filters != null) && (filter.Filters.Count > 0))
            {
                List<string> names = new List<string>();
                foreach (FetchFilter f in filter.Filters)
                {
                    string name = "filter" + _filterIndex;
                    _filterIndex += 1;
                    names.Add(name);

                    AddFilter(name, f);
                }
                s.AppendLine();
                s.Append(varName + ".Filters = New FilterExpression() { ");
                s.Append(string.Join(", ", names.ToArray()));
                s.AppendLine(" }");
            }
        }

        private void AddCondition(string conditionVarName, FetchCondition condition)
        {
            s.AppendLine();
            s.AppendLine("Dim " + conditionVarName + " As New ConditionExpression()");
            s.AppendLine(conditionVarName + ".AttributeName = \"" + condition.Attribute + "\"");
            // When FetchXmlToQueryExpressionHelper.ConvertConditionOperator throws, its message
            // becomes a VB comment line, and the condition's values are still written.
            try
            {
                ConditionOperator conditionOperator = FetchXmlToQueryExpressionHelper.ConvertConditionOperator(condition.ConditionOperator);
                s.AppendLine(conditionVarName + ".Operator = ConditionOperator." + conditionOperator);
            }
            catch (Exception ex)
            {
                s.AppendLine("'" + ex.Message);
            }

            if (condition.Values != null && condition.Values.Count > 0)
            {
                List<string> values = new List<string>();

                foreach (object o in condition.Values)
                {
                    // Null becomes Nothing, and strings are quoted with inner quotes doubled, for
                    // example a"b becomes "a""b". Dates become quoted sortable text,
                    // yyyy-MM-ddTHH:mm:ss with no zone, and anything else uses its ToString.
                    if (o == null)
                    {
                        values.Add("Nothing");
                    }
                    else if (o is string)
                    {
                        values.Add("\"" + ((string)o).Replace("\"", "\"\"") + "\"");
                    }
                    else if (o is DateTime)
                    {
                        values.Add("\"" + ((DateTime)o).ToString("s") + "\"");
                    }
                    else
                    {
                        values.Add(o.ToString());
                    }
                }
                s.Append(conditionVarName + ".Values = New Object() { ");
                s.Append(string.Join(", ", values.ToArray()));
                s.AppendLine(" }");
            }
        }

        private void AddLinkEntities(string varName, FetchEntityBase fromEntity, FetchLinkEntityCollection linkEntities)
        {
            List<string> names = new List<string>();
            foreach (FetchLinkEntity linkEntity in linkEntities)
            {
                s.AppendLine();
                // The Dim uses the counter before the increment below, so it matches the name
                // added to names.
                s.AppendLine("Dim linkEntity" + _linkEntityIndex + " As New LinkEntity()");
                JoinOperator joinOperator;
                // Default and Inner both map to Inner, Outer maps to LeftOuter, and any other link
                // type maps to Natural.
                switch (linkEntity.LinkType)
                {
                    case FetchLinkType.Default:
                    case FetchLinkType.Inner:
                        joinOperator = JoinOperator.Inner;
                        break;
                    case FetchLinkType.Outer:
                        joinOperator = JoinOperator.LeftOuter;
                        break;
                    default:
                        joinOperator = JoinOperator.Natural;
                        break;
                }
                string name = "linkEntity" + _linkEntityIndex;
                _linkEntityIndex += 1;
                names.Add(name);

                s.AppendLine(name + ".JoinOperator = JoinOperator." + joinOperator);
                s.AppendLine(name + ".LinkFromEntityName = \"" + fromEntity.EntityName + "\"");
                // Fetch's to names the parent's attribute and from names the linked entity's, so
                // they swap here: LinkFromAttributeName gets To and LinkToAttributeName gets From.
                s.AppendLine(name + ".LinkFromAttributeName = \"" + linkEntity.To + "\"");
                s.AppendLine(name + ".LinkToEntityName = \"" + linkEntity.EntityName + "\"");
                s.AppendLine(name + ".LinkToAttributeName = \"" + linkEntity.From + "\"");

                // Alias, link-entity columns and link-entity orders are not carried over; each one
                // present leaves only a VB comment line.
                if (!string.IsNullOrEmpty(linkEntity.Alias))
                {
                    s.AppendLine("'You have specified the alias \"" + linkEntity.Alias + "\". An alias is not supported in query expressions");
                }

                if (HasColumns(linkEntity.Columns))
                {
                    s.AppendLine("'You have specified columns for this link-entity. This is not supported in query expressions");
                }

                if ((linkEntity.Orders != null) &&
                    (linkEntity.Orders.Count > 0))
                {
                    s.AppendLine("'You have specified a sort order for this link-entity. This is not supported in query expressions.");
                }

                if (linkEntity.Filter != null)
                {
                    AddFilter(name + ".LinkCriteria", linkEntity.Filter);
                }

                // Nested links recurse with this link as their from entity, and are declared
                // before this level's array assignment below.
                if ((linkEntity.LinkEntities != null) && (linkEntity.LinkEntities.Count > 0))
                {
                    AddLinkEntities(name + ".LinkEntities", linkEntity, linkEntity.LinkEntities);
                }
            }
            // All links of one level go into one array. For example, it holds linkEntity1 and
            // linkEntity3 when linkEntity2 was nested in linkEntity1.
            s.AppendLine();
            s.Append(varName + " = New LinkEntity() { ");
            s.Append(string.Join(", ", names.ToArray()));
            s.AppendLine(" }");
        }

        private void AddOrders(FetchOrderCollection orders)
        {
            // Order names use a local index from 1 rather than a shared counter. AddOrders runs
            // only for the main entity, once per Convert, so the names cannot clash.
            for (var i = 1; i <= orders.Count; i++)
            {
                s.AppendLine();
                s.AppendLine("Dim order" + i + " As New OrderExpression()");
                s.AppendLine("order" + i + ".AttributeName = \"" + orders[i - 1].Attribute + "\"");

                if (orders[i - 1].Descending)
                {
                    s.AppendLine("order" + i + ".OrderType = OrderType.Descending");
                }
                else
                {
                    s.AppendLine("order" + i + ".OrderType = OrderType.Ascending");
                }
            }

            s.AppendLine();
            s.Append("query.Orders = New OrderExpression() { ");
            for (var i = 1; i <= orders.Count; i++)
            {
                if (i > 1)
                {
                    s.Append(", ");
                }
                s.Append("order" + i);
            }
            s.AppendLine(" }");
        }

        private bool HasColumns(FetchColumnSet columns)
        {
            // True for all columns or for at least one named column; an empty or null list counts
            // as no column set.
            return columns != null && (columns.AllColumns || (columns.Columns != null && columns.Columns.Count > 0));
        }

        private void AddColumns(FetchColumnSet columns)
        {
            // Without columns, only a VB comment is written and query.ColumnSet is left
            // unassigned.
            if (!HasColumns(columns))
            {
                s.AppendLine("'You haven't specified a column set.");
                return;
            }

            if (columns.AllColumns)
            {
                s.AppendLine("query.ColumnSet = New AllColumns()");
                return;
            }

            s.AppendLine();
            s.AppendLine("Dim columns As New ColumnSet()");
            s.Append("columns.Attributes = New String() { ");
            // For example, columns name and city give columns.Attributes = New String() { "name",
            // "city" }.
            for (int i = 0; i < columns.Columns.Count; i++)
            {
                if (i > 0)
                {
                    s.Append(", ");
                }
                s.AppendFormat("\"{0}\"", columns.Columns[i]);
            }
            s.AppendLine(" }");
            s.AppendLine("query.ColumnSet = columns");
            s.AppendLine();
        }
    }
}
