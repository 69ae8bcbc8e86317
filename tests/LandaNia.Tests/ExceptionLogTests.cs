/*
 * Checks that ExceptionLog appends each Write as one line to the file set in FilePath, formatting
 * arguments as string.Format does, so doubled braces come out as single ones.
 */
using System.IO;
using DormeLia.Utility;
using Xunit;

namespace LandaNia.Tests
{
    public class ExceptionLogTests
    {
        [Fact]
        public void AppendsEntriesToTheFileItIsPointedAt()
        {
            var log = Path.Combine(Repo.NewTempFolder(), "landania.log");
            ExceptionLog.FilePath = log;
            ExceptionLog.Write("archive started {0}", 1);
            ExceptionLog.Write("{{0}} stays {0}", "literal");

            Assert.Equal(new[] { "archive started 1", "{0} stays literal" }, File.ReadAllLines(log));
        }
    }
}
