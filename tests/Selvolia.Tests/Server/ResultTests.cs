using Selvolia.Medical.Server;
using Xunit;

namespace Selvolia.Tests.Server
{
    /// <summary>A sync result's update flag and adding another result's items.</summary>
    public class ResultTests
    {
        /// <summary>A concrete result of strings, as the generic Result is abstract.</summary>
        class NoteResult : Result<string> { }

        [Fact]
        public void A_result_reports_an_update_only_while_it_holds_records()
        {
            var result = new NoteResult();
            result.Items.Add("a");
            Assert.True(result.HasUpdate);

            result.Items.Clear();
            Assert.False(result.HasUpdate);
        }

        [Fact]
        public void AddFrom_appends_the_items_of_a_result_of_the_same_entity_type()
        {
            var result = new NoteResult();
            result.Items.Add("a");
            var other = new NoteResult();
            other.Items.AddRange(new[] { "b", "c" });

            result.AddFrom(other);

            Assert.Equal(new[] { "a", "b", "c" }, result.Items);
            Assert.Equal(3, result.GetItemsCount());
            Assert.True(result.HasUpdate);
        }
    }
}
