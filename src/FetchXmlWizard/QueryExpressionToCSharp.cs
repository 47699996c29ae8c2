/*
 * Turns a parsed FetchXML statement into C# source text that builds an equivalent QueryExpression.
 * Convert appends to one shared StringBuilder in a fixed order: distinct flag, paging, then the
 * root entity's name, columns, criteria, link entities and orders. Filters and link entities
 * recurse into their children. Counters for link entities, filters and conditions live on the
 * instance and only increase, so generated variable names stay unique across the whole output. A
 * second Convert call on the same instance appends to the earlier text, because neither the
 * builder nor the counters are reset.
 */
using System;
using System.Collections.Generic;
using System.Text;
using FetchXmlWizard.LocalCrmService3;
using ralviro.CRM.Fetch;

namespace FetchXmlWizard
{
    public class QueryExpressionToCSharp
    {
        private FetchStatement _query;
        private StringBuilder s = new StringBuilder();
        /// <summary>
        /// Each counter holds the next number to use and starts at 1, so the first generated
        /// variables are linkEntity1, filter1 and condition1; every nesting level shares the same
        /// counter.
        /// </summary>
        private int _linkEntityIndex = 1;
        private int _filterIndex = 1;
        private int _conditionIndex = 1;

        public QueryExpressionToCSharp(FetchStatement query)
        {
            _query = query;
        }
  
        public string Convert()
        {
            // Every generated line below refers to this variable, named query.
            s.AppendLine("QueryExpression query = new QueryExpression();");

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
            // A page count of zero or less writes no paging block. Otherwise the output requests
            // page 1 with that count, e.g. PageCount 50 gives Count = 50.
            if (_query.PageCount > 0)
            {
                s.AppendLine();
                s.AppendLine("query.PageInfo = new PagingInfo();");
                s.AppendLine("query.PageInfo.Count = " + _query.PageCount + ";");
                s.AppendLine("query.PageInfo.PageNumber = 1;");
            }
        }

        private void AddDistinct()
        {
            if (_query.Distinct)
            {
                s.AppendLine("query.Distinct = true;");
            }
        }

        private void AddEntity(FetchEntity entity)
        {
            // A null or empty name produces a note instead of an assignment, and the rest of the
            // entity is still emitted.
            if (string.IsNullOrEmpty(entity.EntityName))
            {
                s.AppendLine("//You haven't specified an entity name");
            }
            else
            {
                // Names are written between quotes without escaping, so they are
                // expected to hold no quotes or backslashes.
                s.AppendLine("query.EntityName = \"" + entity.EntityName + "\";");
            }

            AddColumns(entity.Columns);

            if (entity.Filter != null)
            {
                AddFilter("query.Criteria", entity.Filter);
            }

            // Only the root's links are assigned to query.LinkEntities; deeper levels go to their
            // parent link's LinkEntities through recursion.
            if ((entity.LinkEntities != null) && (entity.LinkEntities.Count > 0))
            {
                AddLinkEntities("query.LinkEntities", entity, entity.LinkEntities);
            }

            if ((entity.Orders != null) && (entity.Orders.Count > 0))
            {
                AddOrders(entity.Orders);
            }
        }

        private void AddFilter(string varName, FetchFilter filter)
        {
            s.AppendLine();
            // A varName containing a dot is an existing property such as query.Criteria or
            // linkEntity2.LinkCriteria and is only assigned. A bare name such as filter3 gets a
            // local declaration.
            s.AppendLine((varName.Contains(".") ? "" : "FilterExpression ") + varName + " = new FilterExpression();");

            // Any filter type other than Or, including a default value, becomes And.
            if (filter.FilterType == FetchFilterType.Or)
            {
                s.AppendLine(varName + ".FilterOperator = LogicalOperator.Or;");
            }
            else
            {
                s.AppendLine(varName + ".FilterOperator = LogicalOperator.And;");
            }

            if ((filter.Conditions != null) && (filter.Conditions.Count > 0))
            {
                // Each condition is written in full first and only then gathered by name. For
                // example, two conditions with the counter at 4 give condition4 and condition5,
                // followed by Conditions = new ConditionExpression[] { condition4, condition5 }.
                List<string> names = new List<string>();
                foreach (FetchCondition condition in filter.Conditions)
                {
                    string name = "condition" + _conditionIndex;
                    _conditionIndex += 1;
                    names.Add(name);

                    AddCondition(name, condition);
                }
                s.AppendLine();
                s.Append(varName + ".Conditions = new ConditionExpression[] { ");
                s.Append(string.Join(", ", names.ToArray()));
                s.AppendLine(" };");
            }

            if ((filter.Filters != null) && (filter.Filters.Count > 0))
            {
                // Child filters recurse before this level's array line is written, so a nested
                // filter's own blocks appear above its parent's Filters assignment.
                List<string> names = new List<string>();
                foreach (FetchFilter f in filter.Filters)
                {
                    string name = "filter" + _filterIndex;
                    _filterIndex += 1;
                    names.Add(name);

                    AddFilter(name, f);
                }
                s.AppendLine();
                s.Append(varName + ".Filters = new FilterExpression[] { ");
                s.Append(string.Join(", ", names.ToArray()));
                s.AppendLine(" };");
            }
        }

        private void AddCondition(string conditionVarName, FetchCondition condition)
        {
            s.AppendLine();
            s.AppendLine("ConditionExpression " + conditionVarName + " = new ConditionExpression();");
            s.AppendLine(conditionVarName + ".AttributeName = \"" + condition.Attribute + "\";");
            // An operator the helper cannot map shows up only as a comment holding the exception
            // message, and the generated condition then has no Operator line.
            try
            {
                ConditionOperator conditionOperator = FetchXmlToQueryExpressionHelper.ConvertConditionOperator(condition.ConditionOperator);
                s.AppendLine(conditionVarName + ".Operator = ConditionOperator." + conditionOperator + ";");
            }
            catch (Exception ex)
            {
                s.AppendLine("//" + ex.Message);
            }

            // Values become C# literals. Null stays null, a string a"b becomes "a\"b", and any
            // other non-date value is written through ToString, so the number 5 becomes 5.
            if (condition.Values != null && condition.Values.Count > 0)
            {
                List<string> values = new List<string>();

                foreach (object o in condition.Values)
                {
                    if (o == null)
                    {
                        values.Add("null");
                    }
                    else if (o is string)
                    {
                        // Backslashes are doubled before quotes are escaped; in the reverse order,
                        // the backslash added before each quote would itself be doubled.
                        values.Add("\"" + ((string)o).Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"");
                    }
                    else if (o is DateTime)
                    {
                        DateTime dt = (DateTime)o;
                        // Written as a quoted sortable timestamp, e.g. "2008-03-05T14:30:00".
                        values.Add("\"" + dt.ToString("s") + "\"");
                    }
                    else
                    {
                        values.Add(o.ToString());
                    }
                }
                s.Append(conditionVarName + ".Values = new object[] { ");
                s.Append(string.Join(", ", values.ToArray()));
                s.AppendLine(" };");
            }
        }

        /// <summary>
        /// varName is where this level's link array is assigned, and fromEntity supplies
        /// LinkFromEntityName for every link at this level.
        /// </summary>
        private void AddLinkEntities(string varName, FetchEntityBase fromEntity, FetchLinkEntityCollection linkEntities)
        {
            List<string> names = new List<string>();
            foreach (FetchLinkEntity linkEntity in linkEntities)
            {
                s.AppendLine();
                s.AppendLine("LinkEntity linkEntity" + _linkEntityIndex + " = new LinkEntity();");
                JoinOperator joinOperator = JoinOperator.Inner;
                switch (linkEntity.LinkType)
                {
                    // FetchXML all and any unknown link type map to a natural join; the default
                    // link type is an inner join, as in FetchXML.
                    case FetchLinkType.All:
                        joinOperator = JoinOperator.Natural;
                        break;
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
                // The name uses the same counter value as the declaration line above, then the
                // counter advances, so the declaration and the name match.
                string name = "linkEntity" + _linkEntityIndex;
                _linkEntityIndex += 1;
                names.Add(name);

                s.AppendLine(name + ".JoinOperator = JoinOperator." + joinOperator + ";");
                // FetchXML's to attribute belongs to the parent entity and its from attribute to
                // the linked entity, which is why To and From are assigned crosswise here.
                s.AppendLine(name + ".LinkFromEntityName = \"" + fromEntity.EntityName + "\";");
                s.AppendLine(name + ".LinkFromAttributeName = \"" + linkEntity.To + "\";");
                s.AppendLine(name + ".LinkToEntityName = \"" + linkEntity.EntityName + "\";");
                s.AppendLine(name + ".LinkToAttributeName = \"" + linkEntity.From + "\";");

                // Alias, columns and sort orders on a link entity are only reported as comments
                // and are otherwise dropped from the output.
                if (!string.IsNullOrEmpty(linkEntity.Alias))
                {
                    s.AppendLine("//You have specified the alias \"" + linkEntity.Alias + "\". An alias is not supported in query expressions");
                }

                if (HasColumns(linkEntity.Columns))
                {
                    s.AppendLine("//You have specified columns for this link-entity. This is not supported in query expressions");
                }

                if ((linkEntity.Orders != null) &&
                    (linkEntity.Orders.Count > 0))
                {
                    s.AppendLine("//You have specified a sort order for this link-entity. This is not supported in query expressions.");
                }

                if (linkEntity.Filter != null)
                {
                    AddFilter(name + ".LinkCriteria", linkEntity.Filter);
                }

                if ((linkEntity.LinkEntities != null) && (linkEntity.LinkEntities.Count > 0))
                {
                    AddLinkEntities(name + ".LinkEntities", linkEntity, linkEntity.LinkEntities);
                }
            }
            s.AppendLine();
            // Written after the loop so it lists every link at this level. For example, if the
            // first link has one child, the names are linkEntity1 and linkEntity3, because the
            // child took linkEntity2.
            s.Append(varName + " = new LinkEntity[] { ");
            s.Append(string.Join(", ", names.ToArray()));
            s.AppendLine(" };");
        }

        private void AddOrders(FetchOrderCollection orders)
        {
            // Order variables are numbered by position starting at 1, not by an instance counter;
            // this method is only reached for the root entity.
            for (var i = 1; i <= orders.Count; i++)
            {
                s.AppendLine();
                s.AppendLine("OrderExpression order" + i + " = new OrderExpression();");
                s.AppendLine("order" + i + ".AttributeName = \"" + orders[i - 1].Attribute + "\";");

                if (orders[i - 1].Descending)
                {
                    s.AppendLine("order" + i + ".OrderType = OrderType.Descending;");
                }
                else
                {
                    s.AppendLine("order" + i + ".OrderType = OrderType.Ascending;");
                }
            }

            s.AppendLine();
            s.Append("query.Orders = new OrderExpression[] { ");
            // The second pass lists the names separated by commas, e.g. three orders give {
            // order1, order2, order3 }.
            for (var i = 1; i <= orders.Count; i++)
            {
                if (i > 1)
                {
                    s.Append(", ");
                }
                s.Append("order" + i);
            }
            s.AppendLine(" };");
        }

        /// <summary>
        /// True for AllColumns or a non-empty column list; a null set or an empty list counts as no
        /// columns.
        /// </summary>
        private bool HasColumns(FetchColumnSet columns)
        {
            if (columns != null)
            {
                if (columns.AllColumns)
                {
                    return true;
                }

                if ((columns.Columns != null) && (columns.Columns.Count > 0))
                {
                    return true;
                }
            }

            return false;
        }

        private void AddColumns(FetchColumnSet columns)
        {
            bool hasColumns = HasColumns(columns);

            if (!hasColumns)
            {
                s.AppendLine("//You haven't specified a column set.");
                return;
            }

            // AllColumns takes precedence over any listed columns.
            if (columns.AllColumns)
            {
                s.AppendLine("query.ColumnSet = new AllColumns();");
                return;
            }
            
            s.AppendLine();
            s.AppendLine("ColumnSet columns = new ColumnSet();");
            s.Append("columns.Attributes = new string[] { ");
            // Each column is written as a quoted string, e.g. name and accountid give { "name",
            // "accountid" }.
            for (int i = 0; i < columns.Columns.Count; i++)
            {
                if (i > 0)
                {
                    s.Append(", ");
                }
                s.AppendFormat("\"{0}\"", columns.Columns[i]);
            }
            s.AppendLine(" };");
            s.AppendLine("query.ColumnSet = columns;");
            s.AppendLine();
        }
    }
}
