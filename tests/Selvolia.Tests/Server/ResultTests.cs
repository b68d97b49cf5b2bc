using System;
using Selvolia.Medical.Server;
using Xunit;

namespace Selvolia.Tests.Server
{
    public class ResultTests
    {
        class NoteResult : Result<string> { }
        class NumberResult : Result<int> { }

        [Fact]
        public void A_new_result_holds_nothing_and_reports_no_update()
        {
            var result = new NoteResult();
            Assert.Empty(result.Items);
            Assert.False(result.HasUpdate);
            Assert.Equal(0, result.GetItemsCount());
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

        [Fact]
        public void AddFrom_refuses_a_result_of_another_entity_type()
        {
            var result = new NoteResult();
            Assert.Throws<NullReferenceException>(() => result.AddFrom(new NumberResult()));
        }
    }
}
