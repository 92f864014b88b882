/*
 * Represents one comparison from a find query as a property name, an operator and a value. It is
 * built either from three tokens or from the two nodes of a sub-select. Placeholders are
 * substituted into the value when the object is constructed. GetValue reformats the value for date
 * and time property types. GetDateTimeInterval turns the operator and value into a start and end
 * time, and returns whether matches lie outside that span.
 */
using Irony.Parsing;
using RenmeNia.API.icw2elem;
using RenmeNia.Nls;
using RenmeNia.Util.Sys;
using System;

namespace RenmeNia.Dialog.Public.FindAdvanced.Util
{
    internal class FSQLSimpleQuery
    {
        internal string Property { get; }
        internal K_OPERATOR Operator { get; }
        internal bool IsNot { get; }
        private string Value { get; }
        private string OperatorText { get; }

        internal FSQLSimpleQuery(Token nameToken, Token opToken, Token valToken, FSQLPlaceHolders placeholders)
        {
            Token t = nameToken;
            // If the name token is neither a property name nor SPECIFICATIONS, Property stays
            // null.
            if (t.IsTerminal("TermPropName"))
            {
                this.Property = (string)t.Value;
            }
            else if (t.IsKeyword("SPECIFICATIONS"))
            {
                this.Property = "SPECIFICATIONS";
            }

            t = opToken;
            // For a token that is not a property operator, Operator keeps its enum default and
            // OperatorText stays null.
            if (t.IsPropOp())
            {
                bool isNot;
                this.Operator = t.GetOperator(out isNot);
                this.IsNot = isNot;
                this.OperatorText = t.Text;
            }

            t = valToken;
            // valToken may be null, which leaves Value null; GetValue then returns null.
            this.Value = t != null ? t.GetValue(placeholders) : null;
        }

        internal FSQLSimpleQuery(ParseTreeNodeList nodes, FSQLPlaceHolders placeholders)
        {
            // Only an operator node followed by a single string or integer literal is read as an
            // explicit comparison.
            if (nodes.CheckTermNames("NonTermSubSelectOp", "TermStringValue") ||
                nodes.CheckTermNames("NonTermSubSelectOp", "TermIntegerValue"))
            {
                // The operator token is the first child of the NonTermSubSelectOp node.
                Token t0 = nodes[0].ChildNodes[0].Token;
                Token t1 = nodes[1].Token;
                if (t0.IsPropOp())
                {
                    bool isNot;
                    this.Operator = t0.GetOperator(out isNot);
                    this.IsNot = isNot;
                    this.OperatorText = t0.Text;
                }
                this.Value = t1.GetValue(placeholders);
            }
            else
            {
                // Any other node shape becomes the comparison "> 0".
                this.Operator = K_OPERATOR.GT;
                this.OperatorText = ">";
                this.Value = "0";
            }
        }

        /// <summary>
        /// A null Value returns null. TIMESTAMP, DATE and TIME values are parsed and rewritten in
        /// the matching format, and any other type returns the text unchanged. Any parse failure is
        /// replaced by a localized invalid-value error that names the value and the property, and
        /// the original exception is dropped.
        /// </summary>
        internal string GetValue(K_TYPE t)
        {
            if (this.Value == null)
                return null;
            try
            {
                switch (t)
                {
                    case K_TYPE.TIMESTAMP:
                        return InoDateTime.GetDateTimeInoString(InoDateTime.ParseDateTimeString(this.Value));
                    case K_TYPE.DATE:
                        return InoDateTime.GetDateInoString(InoDateTime.ParseDateTimeString(this.Value));
                    case K_TYPE.TIME:
                        return InoDateTime.GetTimeInoString(InoDateTime.ParseDateTimeString(this.Value));
                    default:
                        return this.Value;
                }
            }
            catch
            {
                throw new Exception(string.Format(NlsErr.FindAdvancedInvalidValue, Value, Property));
            }
        }

        /// <summary>
        /// Returns true only for "&lt;&gt;", where the caller must exclude the interval. A value
        /// with a time is matched to the minute: "= 10:30" gives 10:30:00.000 through 10:30:59.999.
        /// A value without a time covers whole days. Open lower bounds start at minDT, and open
        /// upper bounds end at DateTime.Now.
        /// </summary>
        internal bool GetDateTimeInterval(out DateTime startDT, out DateTime endDT)
        {
            // IS NULL and IS DEFAULT carry no value to build an interval from.
            if (this.Operator == K_OPERATOR.NULL || this.Operator == K_OPERATOR.DEFAULT)
            {
                throw new Exception(string.Format(NlsErr.FindAdvancedInvalidOperator, this.OperatorText));
            }

            try
            {
                DateTime dt;
                bool hasTime;
                // The literal TODAY is compared case-sensitively and stands for midnight of the
                // current day, with no time part.
                if (this.Value == "TODAY")
                {
                    dt = DateTime.Today;
                    hasTime = false;
                }
                else
                {
                    dt = InoDateTime.ParseDateTimeString(this.Value, out hasTime);
                }
                DateTime minDT = new DateTime(1970, 3, 1);
                if (hasTime)
                {
                    switch (this.OperatorText)
                    {
                        case "=":
                        case "<>":
                            startDT = dt;
                            endDT = dt.AddMinutes(1).AddMilliseconds(-1);
                            return this.OperatorText == "<>";
                        case ">":
                            // The whole minute of dt counts as equal, so "greater than" begins at
                            // the following minute.
                            startDT = dt.AddMinutes(1);
                            endDT = DateTime.Now;
                            return false;
                        case ">=":
                            startDT = dt;
                            endDT = DateTime.Now;
                            return false;
                        case "<":
                            startDT = minDT;
                            // "Less than" a time ends one millisecond before dt, so dt itself is
                            // excluded.
                            endDT = dt.AddMilliseconds(-1);
                            return false;
                        case "<=":
                            startDT = minDT;
                            endDT = dt.AddMinutes(1).AddMilliseconds(-1);
                            return false;
                    }
                }
                else
                {
                    switch (this.OperatorText)
                    {
                        case "=":
                        case "<>":
                            startDT = this.GetDawn(dt);
                            endDT = this.GetDusk(dt);
                            return this.OperatorText == "<>";
                        case ">":
                            // GetDusk ends at .999, so adding one millisecond gives midnight of the
                            // next day.
                            startDT = this.GetDusk(dt).AddMilliseconds(1);
                            endDT = DateTime.Now;
                            return false;
                        case ">=":
                            startDT = this.GetDawn(dt);
                            endDT = DateTime.Now;
                            return false;
                        case "<":
                            startDT = minDT;
                            // "Less than" a day ends at 23:59:59.999 of the previous day.
                            endDT = this.GetDawn(dt).AddMilliseconds(-1);
                            return false;
                        case "<=":
                            startDT = minDT;
                            endDT = this.GetDusk(dt);
                            return false;
                    }
                }

                // Operators without a mapping, such as CONTAINS or LIKE, reach this throw. The
                // catch below then reports it as an invalid value.
                throw new ArgumentOutOfRangeException();
            }
            catch
            {
                throw new Exception(string.Format(NlsErr.FindAdvancedInvalidValue, Value, Property));
            }
        }

        /// <summary>
        /// GetDawn returns midnight and GetDusk returns 23:59:59.999 of the same day, so that a
        /// date-only bound covers the full day.
        /// </summary>
        private DateTime GetDawn(DateTime dt)
        {
            return new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0);
        }
        private DateTime GetDusk(DateTime dt)
        {
            return new DateTime(dt.Year, dt.Month, dt.Day, 23, 59, 59).AddMilliseconds(999);
        }
    }
}
