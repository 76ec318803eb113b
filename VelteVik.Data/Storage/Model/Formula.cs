/*
 * Evaluates a spreadsheet-style formula held as a JSON parse tree. The static Parse deserializes
 * the tree into nested Formula nodes, and the instance Parse walks it recursively, dispatching on
 * Type to a helper that evaluates the child nodes first. Each node produces a Result carrying a
 * string, number, time or error code, and the Result operators decide how mixed kinds compare and
 * combine. Errors travel upward as values: every helper returns a child's error result unchanged
 * as soon as it sees one, and an exception raised inside a node becomes an error result at that
 * node's Parse. A shared ParseContext supplies the positional values read by references and the
 * organisation lists read by lookups.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using VelteVik.Common;
using System.Linq;

namespace VelteVik.Data.Storage.Model
{
    /// <summary>
    /// Each node is one operator or literal of the tree; which properties are filled depends on
    /// Type, and the child properties are read only by the helper for the matching Type.
    /// </summary>
    [Obsolete("This class is obsoleted by the ape_shared_bundle.js formula evaluator")]
    public class Formula
    {
        /// <summary>
        /// Builds the whole tree in one step; JSON keys map to properties through the JsonProperty
        /// names below, and keys missing from the JSON leave the property null or zero.
        /// </summary>
        public static Formula Parse(string parseTree) 
        {
            return JsonConvert.DeserializeObject<Formula>(parseTree);
        }

        /// <summary>
        /// Selects the evaluation branch in Parse; a value not handled there yields "#ERROR!".
        /// </summary>
        [JsonProperty("type")]
        public string Type
        {
            get;
            set;
        }

        /// <summary>
        /// Read only by binary and unary nodes; unary nodes accept "-" alone.
        /// </summary>
        [JsonProperty("operator")]
        public string Operator
        {
            get;
            set;
        }

        /// <summary>
        /// Zero-based position into ParseContext.Expressions, used by reference nodes.
        /// </summary>
        [JsonProperty("index")]
        public int Index
        {
            get;
            set;
        }

        [JsonProperty("string")]
        public string String
        {
            get;
            set;
        }

        [JsonProperty("number")]
        public decimal? Number
        {
            get;
            set;
        }
        
        /// <summary>
        /// Whole seconds; a null value evaluates to a zero-length time.
        /// </summary>
        [JsonProperty("time")]
        public int? Time
        {
            get;
            set;
        }

        /// <summary>
        /// Single operand used by abs, hour, minute, unary and pass-through expression nodes.
        /// </summary>
        [JsonProperty("expression")]
        public Formula Expression
        {
            get;
            set;
        }

        /// <summary>
        /// Left operand of binary and concatenate nodes; Expression2 is the right one.
        /// </summary>
        [JsonProperty("expression1")]
        public Formula Expression1
        {
            get;
            set;
        }

        [JsonProperty("expression2")]
        public Formula Expression2
        {
            get;
            set;
        }

        /// <summary>
        /// The condition picks which of True or False is evaluated; the other branch is never
        /// evaluated, so its errors do not appear.
        /// </summary>
        [JsonProperty("condition")]
        public Formula Condition
        {
            get;
            set;
        }
        
        [JsonProperty("true")]
        public Formula True
        {
            get;
            set;
        }

        [JsonProperty("false")]
        public Formula False
        {
            get;
            set;
        }

        /// <summary>
        /// The four lookup operands are evaluated in declaration order by ParseVerticalLookup.
        /// </summary>
        [JsonProperty("lookup_value")]
        public Formula LookupValue
        {
            get;
            set;
        }

        [JsonProperty("list_name")]
        public Formula ListName
        {
            get;
            set;
        }

        [JsonProperty("column_number")]
        public Formula ColumnNumber
        {
            get;
            set;
        }

        [JsonProperty("range_lookup_flag")]
        public Formula RangeLookupFlag
        {
            get;
            set;
        }

        /// <summary>
        /// Every failure inside this node ends up as a returned Result rather than a thrown
        /// exception: a ResultException keeps its code as Error, and anything else, such as a null
        /// child for the chosen Type, becomes "#ERROR!". Because each child is evaluated through
        /// this same method, a parent only ever sees errors through IsError.
        /// </summary>
        public Result Parse(ParseContext context)
        {
            try
            {
                switch (Type)
                {
                    case "abs":
                        return ParseAbs(context);

                    case "concatenate":
                        return ParseConcatenate(context);

                    case "expression":
                        return Expression.Parse(context);

                    case "if":
                        return ParseIf(context);

                    case "hour":
                        return ParseHour(context);

                    case "minute":
                        return ParseMinute(context);

                    case "time":
                        return new Result { Time = TimeSpan.FromSeconds(Convert.ToDouble(Time)) };

                    case "number":
                        return new Result { Number = Number };

                    case "string":
                        return new Result { String = String };

                    case "reference":
                        return ParseReference(context);

                    case "binary":
                        return ParseBinary(context);

                    case "unary":
                        return ParseUnary(context);

                    case "vlookup":
                        return ParseVerticalLookup(context);
                }

                // Reached only for an unrecognised Type; the catch below turns it into an error
                // result.
                throw new ResultException("#ERROR!");
            }
            catch (ResultException e)
            {
                return new Result { Error = e.Message };
            }
            catch (Exception)
            {
                return new Result { Error = "#ERROR!" };
            }
        }

        /// <summary>
        /// Carries state shared by every node of one evaluation; Expressions is read by reference
        /// nodes and StateContainer by vertical lookups.
        /// </summary>
        public class ParseContext
        {
            public StateContainerBase StateContainer
            {
                get;
                set;
            }

            public List<object> Expressions
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Reads the value at Index from the context: a TimeSpan becomes a time result and anything
        /// else its string form, with null giving an empty string. A bad index or a missing list is
        /// reported as "#N/A!", which the enclosing Parse turns into an error result.
        /// </summary>
        protected Result ParseReference(ParseContext context)
        {
            try
            {
                var expression = context.Expressions[Index];
                if(expression is TimeSpan)
                {
                    return new Result { Time = (TimeSpan)expression };
                }

                return new Result { String = (expression ?? string.Empty).ToString() };
            }
            catch (Exception)
            {
                throw new ResultException("#N/A!");
            }
        }

        protected Result ParseAbs(ParseContext context)
        {
            var n = Expression.Parse(context);
            if (n.IsError)
            {
                return n;
            }

            // The comparison goes through ToNumber, so times compare by total days and text by its
            // parsed value. Zero and negatives fall through to the subtraction, e.g. -3 gives 0 -
            // (-3) = 3, and a time operand yields a time because NumericOperator keeps the time
            // kind.
            if ((n > Result.Zero).ToBoolean())
            {
                return n;
            }

            return Result.Zero - n;
        }

        /// <summary>
        /// Both operands are evaluated before the operator is inspected, and the left error wins
        /// when both fail; comparison operators return 1 or 0 as a number.
        /// </summary>
        protected Result ParseBinary(ParseContext context)
        {
            var e1 = Expression1.Parse(context);
            if (e1.IsError)
            {
                return e1;
            }

            var e2 = Expression2.Parse(context);
            if (e2.IsError)
            {
                return e2;
            }

            switch (Operator)
            {
                case "=":
                    return e1 == e2;

                case "<>":
                    return e1 != e2;

                case ">":
                    return e1 > e2;

                case ">=":
                    return e1 >= e2;

                case "<":
                    return e1 < e2;

                case "<=":
                    return e1 <= e2;

                case "+":
                    return e1 + e2;

                case "-":
                    return e1 - e2;

                case "*":
                    return e1 * e2;

                case "/":
                    return e1 / e2;
            }

            // An unknown operator is reported here as a value rather than thrown.
            return new Result { Error = "#ERROR!" };
        }

        protected Result ParseConcatenate(ParseContext context)
        {
            var e1 = Expression1.Parse(context);
            if (e1.IsError)
            {
                return e1;
            }

            var e2 = Expression2.Parse(context);
            if (e2.IsError)
            {
                return e2;
            }

            // Time operands are concatenated as their total days, e.g. six hours gives "0.25",
            // because ToStringForConcatenate is called without hours-and-minutes formatting.
            return new Result { String = e1.ToStringForConcatenate() + e2.ToStringForConcatenate() };
        }

        protected Result ParseIf(ParseContext context)
        {
            var condition = Condition.Parse(context);
            if (condition.IsError)
            {
                return condition;
            }

            // Any non-zero number counts as true; text that does not parse as a decimal counts as
            // zero and so selects the false branch.
            if (Convert.ToBoolean(condition.ToNumber()))
            {
                return True.Parse(context);
            }

            return False.Parse(context);
        }

        protected Result ParseHour(ParseContext context)
        {
            var expr = Expression.Parse(context);
            if (expr.IsError)
            {
                return expr;
            }

            // The operand's numeric value is read as a count of hours, e.g. 1.5 gives a time of 90
            // minutes; ParseMinute does the same with minutes.
            return new Result { Time = TimeSpan.FromHours(Convert.ToDouble(expr.ToNumber())) };
        }

        protected Result ParseMinute(ParseContext context)
        {
            var expr = Expression.Parse(context);
            if (expr.IsError)
            {
                return expr;
            }

            return new Result { Time = TimeSpan.FromMinutes(Convert.ToDouble(expr.ToNumber())) };
        }

        protected Result ParseUnary(ParseContext context)
        {
            var expr = Expression.Parse(context);
            if (expr.IsError)
            {
                return expr;
            }

            // Any operator other than "-" throws, and Parse reports it as "#ERROR!".
            switch (Operator)
            {
                case "-":
                    return Result.Zero - expr;
            }

            throw new ResultException("#ERROR!");
        }

        /// <summary>
        /// Looks up a row in a named organisation list in the manner of a spreadsheet VLOOKUP. Each
        /// operand is evaluated first and the first error is returned; after that, any failure,
        /// including a missing list, a column out of range, a non-numeric key or no matching row,
        /// becomes "#N/A!".
        /// </summary>
        protected Result ParseVerticalLookup(ParseContext context)
        {
            var lookupValue = LookupValue.Parse(context);
            if (lookupValue.IsError)
            {
                return lookupValue;
            }

            var listName = ListName.Parse(context);
            if (listName.IsError)
            {
                return listName;
            }

            var columnNumber = ColumnNumber.Parse(context);
            if (columnNumber.IsError)
            {
                return columnNumber;
            }

            var rangeLookupFlag = RangeLookupFlag.Parse(context);
            if (rangeLookupFlag.IsError)
            {
                return rangeLookupFlag;
            }

            try
            {
                // ToString renders a time list name as hours and minutes; the int cast truncates
                // the column number toward zero, and any non-zero flag selects range lookup.
                var name = listName.ToString();
                var colNumber = (int)columnNumber.ToNumber();
                var rangeLookup = rangeLookupFlag.ToBoolean();

                // List names match case-insensitively in the current culture; when none matches,
                // list is null and the next line throws, giving "#N/A!".
                var list = context.StateContainer.GetOrganisationLists().FirstOrDefault(item => string.Equals(item.Name, name, StringComparison.CurrentCultureIgnoreCase));
                var fields = list.Fields.Values.OrderBy(item => item.Order).ToList();
                // The first field by Order is the key column: when it is a number field, the keys
                // held in item Name are compared as decimals within the comparison delta,
                // otherwise as case-insensitive text.
                var numericLookup = fields[0].ControlType == FieldBase.ControlTypes.CT_NUMBER;
                // Column numbers are one-based, so 1 selects the key field itself; 0 or a number
                // past the last field throws and gives "#N/A!".
                var columnFieldId = fields[colNumber - 1].Id;

                // User-defined lookup tables keep their sequence order, with a missing sequence
                // number treated as 0; other lists are sorted by item name.
                var listItems = list.Type == OrganisationListType.UserDefinedLookupTable ? 
                    list.Items.Values.OrderBy(item => item.SequenceNumber.GetValueOrDefault()) :
                    list.Items.Values.OrderBy(item => item.Name, StringComparer.CurrentCultureIgnoreCase);

                // Range lookup keeps items while their key is at or below the lookup value and
                // takes the last one, so with keys 0, 10, 20 and a lookup of 15 the row keyed 10
                // is used. It stops at the first larger key, so it depends on the item order above
                // being ascending; a lookup below the first key leaves nothing and Last throws.
                if (rangeLookup)
                {
                    if (numericLookup)
                    {
                        var numericLookupValue = lookupValue.ToNumber();
                        return new Result
                        {
                            String = listItems.TakeWhile(item => ApeConstants.CompareToWithComparisonDelta(Convert.ToDecimal(item.Name), numericLookupValue) <= 0).Last().Values.Values.First(item => item.FieldId == columnFieldId).Value
                        };
                    }
                    else
                    {
                        var rangeLookupValue = lookupValue.ToString();
                        return new Result
                        {
                            String = listItems.TakeWhile(item => string.Compare(item.Name, rangeLookupValue, StringComparison.CurrentCultureIgnoreCase) <= 0).Last().Values.Values.First(item => item.FieldId == columnFieldId).Value
                        };
                    }
                }
                else if (numericLookup)
                {
                    // Exact match takes the first item whose key equals the lookup value; the
                    // matching cell is returned as a string result, even for numeric columns.
                    var numericLookupValue = lookupValue.ToNumber();
                    return new Result
                    {
                        String = listItems.First(item => ApeConstants.CompareToWithComparisonDelta(Convert.ToDecimal(item.Name), numericLookupValue) == 0).Values.Values.First(item => item.FieldId == columnFieldId).Value
                    };
                }
                else
                {
                    var lookupValueString = lookupValue.ToString();
                    return new Result
                    {
                        String = listItems.First(item => string.Compare(item.Name, lookupValueString, StringComparison.CurrentCultureIgnoreCase) == 0).Values.Values.First(item => item.FieldId == columnFieldId).Value
                    };
                }
            }
            catch (Exception)
            {
                throw new ResultException("#N/A!");
            }
        }

        /// <summary>
        /// Carries a spreadsheet-style error code as its message; Parse copies that message into
        /// Result.Error.
        /// </summary>
        public class ResultException : Exception
        {
            public ResultException(string error)
                : base(error)
            {
            }
        }

        /// <summary>
        /// Holds one evaluated value. Several of String, Number, Time and Error can be set at once,
        /// and each reader checks them in its own fixed order: ToNumber prefers Number, then Time,
        /// then String, while ToStringForConcatenate prefers String, then Number, then Time.
        /// </summary>
        public class Result
        {
            /// <summary>
            /// Shared instance used as the left operand when negating or taking absolute values.
            /// </summary>
            public static Result Zero = new Result { Number = 0 };

            /// <summary>
            /// Two strings compare case-insensitively; any other pairing compares as numbers within
            /// the comparison delta, so text that does not parse counts as 0 and "abc" equals 0.
            /// The outcome is a number result of 1 or 0.
            /// </summary>
            public static Result operator ==(Result r1, Result r2)
            {
                var result = false;
                if (r1.IsString && r2.IsString)
                {
                    result = r1.String.Equals(r2.String, StringComparison.CurrentCultureIgnoreCase);
                }
                else
                {
                    result = ApeConstants.CompareToWithComparisonDelta(r1.ToNumber(), r2.ToNumber()) == 0;
                }

                return new Result
                {
                    Number = Convert.ToDecimal(result)
                };
            }

            /// <summary>
            /// A pair that == treats as equal is never greater, so numbers inside the comparison
            /// delta are neither greater nor less than each other. Text against text uses
            /// culture-aware case-insensitive order.
            /// </summary>
            public static Result operator >(Result r1, Result r2)
            {
                var equal = Convert.ToBoolean((r1 == r2).Number);
                var gt = false;
                if (r1.IsString && r2.IsString)
                {
                    gt = string.Compare(r1.String, r2.String, StringComparison.CurrentCultureIgnoreCase) > 0;
                }
                else
                {
                    gt = r1.ToNumber() > r2.ToNumber();
                }

                return new Result
                {
                    Number = Convert.ToDecimal(!equal & gt)
                };
            }

            public static Result operator !=(Result r1, Result r2)
            {
                var equal = Convert.ToBoolean((r1 == r2).Number);
                return new Result
                {
                    Number = Convert.ToDecimal(!equal)
                };
            }

            /// <summary>
            /// The ordering operators are derived from == and &gt;: less means neither equal nor
            /// greater, and &lt;= reduces to not greater.
            /// </summary>
            public static Result operator <(Result r1, Result r2)
            {
                var equal = Convert.ToBoolean((r1 == r2).Number);
                var gt = Convert.ToBoolean((r1 > r2).Number);
                return new Result
                {
                    Number = Convert.ToDecimal(!equal && !gt)
                };
            }

            public static Result operator >=(Result r1, Result r2)
            {
                var equal = Convert.ToBoolean((r1 == r2).Number);
                var gt = Convert.ToBoolean((r1 > r2).Number);
                return new Result
                {
                    Number = Convert.ToDecimal(equal | gt)
                };
            }

            public static Result operator <=(Result r1, Result r2)
            {
                var equal = Convert.ToBoolean((r1 == r2).Number);
                var gt = Convert.ToBoolean((r1 > r2).Number);
                return new Result
                {
                    Number = Convert.ToDecimal(equal || !gt)
                };
            }

            public static Result operator +(Result r1, Result r2)
            {
                return NumericOperator(r1, r2, (d1, d2) => d1 + d2);
            }

            public static Result operator -(Result r1, Result r2)
            {
                return NumericOperator(r1, r2, (d1, d2) => d1 - d2);
            }

            public static Result operator *(Result r1, Result r2)
            {
                return NumericOperator(r1, r2, (d1, d2) => d1 * d2);
            }

            public static Result operator /(Result r1, Result r2)
            {
                return NumericOperator(r1, r2, (d1, d2) => d1 / d2);
            }

            /// <summary>
            /// When either side holds a time, both sides are converted with ToTime, where a plain
            /// number counts as days, and the arithmetic is done in seconds with a time result;
            /// e.g. one hour plus 0.5 gives 3600 + 43200 = 46800 seconds, a time of 13 hours.
            /// Otherwise both sides go through ToNumber, so unparseable text counts as zero.
            /// </summary>
            public static Result NumericOperator(Result r1, Result r2, Func<decimal, decimal, decimal> op)
            {
                try
                {
                    var isTime = r1.Time.HasValue || r2.Time.HasValue;
                    var n1 = isTime ? Convert.ToDecimal(r1.ToTime().TotalSeconds) : r1.ToNumber();
                    var n2 = isTime ? Convert.ToDecimal(r2.ToTime().TotalSeconds) : r2.ToNumber();

                    return !isTime ?
                        new Result { Number = op(n1, n2) } :
                        new Result { Time = TimeSpan.FromSeconds(Convert.ToDouble(op(n1, n2))) };
                }
                catch (DivideByZeroException)
                {
                    // Decimal division by zero surfaces as "#DIV/0!" through the enclosing node's
                    // Parse.
                    throw new ResultException("#DIV/0!");
                }
            }

            public string String
            {
                get;
                set;
            }

            /// <summary>
            /// True for any non-null string, including an empty one.
            /// </summary>
            public bool IsString
            {
                get { return String != null; }
            }

            public decimal? Number
            {
                get;
                set;
            }

            public TimeSpan? Time
            {
                get;
                set;
            }

            public string Error
            {
                get;
                set;
            }

            /// <summary>
            /// A blank or whitespace-only Error does not count as an error.
            /// </summary>
            public bool IsError
            {
                get
                {
                    return !string.IsNullOrWhiteSpace(Error);
                }
            }

            public bool ToBoolean()
            {
                return Convert.ToBoolean(ToNumber());
            }

            /// <summary>
            /// Times count in days unless forCalc asks for seconds, so 12 hours gives 0.5 or 43200.
            /// Text that fails to parse in the current culture, or no value at all, gives 0.
            /// </summary>
            public decimal ToNumber(bool forCalc = false)
            {
                if (Number.HasValue)
                {
                    return Number.Value;
                }

                if (Time.HasValue)
                {
                    return Convert.ToDecimal(forCalc ? Time.Value.TotalSeconds : Time.Value.TotalDays);
                }
                
                decimal n;
                decimal.TryParse(String, out n);
                return n;
            }

            /// <summary>
            /// Mirrors ToNumber in the other direction: a number counts as days, or as seconds with
            /// forCalc, and text is parsed as a time; anything else throws "#VALUE!".
            /// </summary>
            public TimeSpan ToTime(bool forCalc = false)
            {
                if (Time.HasValue)
                {
                    return Time.Value;
                }

                if (Number.HasValue)
                {
                    var time = Convert.ToDouble(Number.Value);
                    return forCalc ? TimeSpan.FromSeconds(time) : TimeSpan.FromDays(time);
                }

                var t = String.ToTime();
                if (t.HasValue)
                {
                    return t.Value;
                }

                throw new ResultException("#VALUE!");
            }

            /// <summary>
            /// Times render as whole hours and minutes, and hours are not wrapped at a day, so 27.5
            /// hours gives "27:30".
            /// </summary>
            public override string ToString()
            {
                return ToStringForConcatenate(true);
            }

            /// <summary>
            /// Numbers show up to six decimals with trailing zeros dropped, e.g. 2.500 gives "2.5";
            /// a result with no value throws "#VALUE!" through ToString.
            /// </summary>
            public string ToStringForDisplay()
            {
                if (IsError)
                {
                    return Error;
                }
                
                if(Number.HasValue)
                {
                    return Number.Value.ToString("0.######");
                }

                return ToString();
            }

            /// <summary>
            /// Text is returned as it is even when empty; numbers keep their full decimal form, and
            /// times give total days unless timeAsHoursMinutes is set.
            /// </summary>
            public string ToStringForConcatenate(bool timeAsHoursMinutes = false)
            {
                if (String != null)
                {
                    return String;
                }

                if (Number.HasValue)
                {
                    return Number.Value.ToString();
                }

                if (Time.HasValue)
                {
                    return !timeAsHoursMinutes ?
                        ToNumber().ToString() :
                        string.Format("{0:00}:{1:00}", Math.Floor(Time.Value.TotalHours), Time.Value.Minutes);
                }

                throw new ResultException("#VALUE!");
            }

            /// <summary>
            /// When either operand holds a time and this result does not, converts this result to a
            /// time and clears Number; it changes and returns this same instance.
            /// </summary>
            protected Result DetermineType(Result r1, Result r2, bool forCalc)
            {
                if (r1.Time.HasValue || r2.Time.HasValue)
                {
                    if (!Time.HasValue)
                    {
                        Time = ToTime(forCalc);
                        Number = null;
                    }
                }

                return this;
            }
        }
    }
}
