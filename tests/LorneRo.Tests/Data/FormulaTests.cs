/*
 * Checks the Formula evaluator by building server-style parse trees as JSON strings. Binary,
 * Number and the reference constants compose the nodes. Evaluate parses a tree, evaluates it with
 * the given values as the indexed references, and returns the display string. Most trees need no
 * state container. The VLOOKUP test syncs a core container from a fed lookup-table transaction so
 * the named list can be found. The expected strings pin down display formatting, tolerance in
 * comparisons and spreadsheet-style error text.
 */
using System.Collections.Generic;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using Xunit;

namespace LorneRo.Tests.Data
{
    /// <summary>
    /// Formula fields: the server's parse tree evaluated against the form's values (references by index).
    /// </summary>
    [Collection(DataLayerCollection.Name)]
    public class FormulaTests
    {
        private static string Evaluate(string parseTree, params object[] values)
        {
            return Evaluate(parseTree, null, values);
        }

        private static string Evaluate(string parseTree, StateContainerBase stateContainer, params object[] values)
        {
            // Values fill Expressions by position, so reference index 0 reads the first value
            // passed; a reference past the end shows as #N/A! (see the error test).
            var result = Formula.Parse(parseTree).Parse(new Formula.ParseContext { StateContainer = stateContainer, Expressions = new List<object>(values) });
            return result.ToStringForDisplay();
        }

        private const string Ref0 = @"{""type"":""reference"",""index"":0}";
        private const string Ref1 = @"{""type"":""reference"",""index"":1}";

        /// <summary>
        /// Doubled braces in the interpolated verbatim string produce literal JSON braces; both
        /// operands are nested in as raw JSON.
        /// </summary>
        private static string Binary(string op, string e1, string e2) =>
            $@"{{""type"":""binary"",""operator"":""{op}"",""expression1"":{e1},""expression2"":{e2}}}";

        private static string Number(string n) => $@"{{""type"":""number"",""number"":{n}}}";

        [Fact]
        public void ArithmeticOnReferencedValues()
        {
            // 3.5 × 2 displays as 7, with no trailing decimal part.
            Assert.Equal("7", Evaluate(Binary("*", Ref0, Number("2")), "3.5"));
            Assert.Equal("-1.5", Evaluate($@"{{""type"":""unary"",""operator"":""-"",""expression"":{Ref0}}}", "1.5"));
            // abs(1 − 3.5) = abs(−2.5) = 2.5; the string values are read as numbers.
            Assert.Equal("2.5", Evaluate($@"{{""type"":""abs"",""expression"":{Binary("-", Ref0, Ref1)}}}", "1", "3.5"));
        }

        [Fact]
        public void ComparisonsIgnoreRoundingAndLetterCase()
        {
            // 1/3 × 3 need not be exactly 1 in floating point, yet = gives 1 (true) and < gives 0
            // (false), so comparisons tolerate rounding.
            var oneThirdTimesThree = Binary("*", Binary("/", Number("1"), Number("3")), Number("3"));
            Assert.Equal("1", Evaluate(Binary("=", oneThirdTimesThree, Number("1"))));
            Assert.Equal("0", Evaluate(Binary("<", oneThirdTimesThree, Number("1"))));
            Assert.Equal("1", Evaluate(Binary("=", Ref0, Ref1), "Pass", "PASS"));
            // apple < Banana holds only when case is ignored, since in ordinal order uppercase
            // letters sort before lowercase.
            Assert.Equal("1", Evaluate(Binary("<", Ref0, Ref1), "apple", "Banana"));
        }

        [Fact]
        public void IfConcatenateAndTimes()
        {
            var ifTree = $@"{{""type"":""if"",""condition"":{Binary(">=", Ref0, Number("10"))},""true"":{{""type"":""string"",""string"":""High""}},""false"":{{""type"":""string"",""string"":""Low""}}}}";
            Assert.Equal("High", Evaluate(ifTree, "12"));
            Assert.Equal("Low", Evaluate(ifTree, "9"));
            Assert.Equal("Unit 4", Evaluate($@"{{""type"":""concatenate"",""expression1"":{Ref0},""expression2"":{Ref1}}}", "Unit ", "4"));
            var hoursPlusMinutes = Binary("+", $@"{{""type"":""hour"",""expression"":{Number("2")}}}", $@"{{""type"":""minute"",""expression"":{Number("30")}}}");
            // 2 hours plus 30 minutes displays as a time, 02:30, not as a number.
            Assert.Equal("02:30", Evaluate(hoursPlusMinutes));
        }

        [Fact]
        public void ErrorsShowAsSpreadsheetErrors()
        {
            Assert.Equal("#DIV/0!", Evaluate(Binary("/", Ref0, Number("0")), "4"));
            // Only one value is given, so the reference to index 1 has nothing to read and yields
            // #N/A!.
            Assert.Equal("#N/A!", Evaluate(Binary("+", Ref0, Ref1), "4"));
            // A sqrt node with no expression yields #ERROR!.
            Assert.Equal("#ERROR!", Evaluate(@"{""type"":""sqrt""}"));
        }

        [Fact]
        public void VerticalLookupInAnOrganisationLookupTable()
        {
            // a lookup table (list type 4) whose first column is a number: rate by quantity
            const string transactions = @"{""transactions"":[
 {""id"":1,""core"":true,""status"":""ACCEPTED"",""transaction_type"":""NEW_ORGANISATION_LIST"",""committed"":""{\""id\"":9,\""name\"":\""Rates\"",\""list_type\"":4,
  \""organisation_list_fields\"":[{\""id\"":91,\""order\"":1,\""control_type\"":25},{\""id\"":92,\""order\"":2,\""control_type\"":1}],
  \""organisation_list_items\"":[
   {\""id\"":901,\""name\"":\""0\"",\""sequence_number\"":1,\""organisation_list_item_field_values\"":[{\""id\"":1,\""field_id\"":92,\""value\"":\""Small\""}]},
   {\""id\"":902,\""name\"":\""10\"",\""sequence_number\"":2,\""organisation_list_item_field_values\"":[{\""id\"":2,\""field_id\"":92,\""value\"":\""Medium\""}]},
   {\""id\"":903,\""name\"":\""100\"",\""sequence_number\"":3,\""organisation_list_item_field_values\"":[{\""id\"":3,\""field_id\"":92,\""value\"":\""Large\""}]}]}""}
],""meta"":{""count"":1}}";

            using (var setup = new DataLayerSetup())
            {
                var core = new CoreStateContainer(setup.App, new FedServerApi(setup.App, transactions));
                core.Synchronize();
                DataLayerSetup.WaitForEntitiesPersisted(core);
                // Each list is materialized before the lookups, which read its items.
                core.GetOrganisationLists().ForEach(list => list.Materialize());

                // The list is named "rates" here but "Rates" in the transaction, so list names
                // match ignoring case; column 2 is field 92, the text column.
                string VLookup(string value, bool range) => Evaluate(
                    $@"{{""type"":""vlookup"",""lookup_value"":{Ref0},""list_name"":{{""type"":""string"",""string"":""rates""}},""column_number"":{Number("2")},""range_lookup_flag"":{Number(range ? "1" : "0")}}}",
                    core, value);

                // An exact match still finds 10 for 10.00000001, so numeric matching tolerates
                // tiny differences. With range lookup, 57 falls to the largest key not above it
                // (10 → Medium) and 250 falls to 100 → Large. An exact lookup of 57 finds nothing.
                Assert.Equal("Medium", VLookup("10.00000001", false));
                Assert.Equal("Medium", VLookup("57", true));
                Assert.Equal("Large", VLookup("250", true));
                Assert.Equal("#N/A!", VLookup("57", false));
            }
        }
    }
}
