using Xunit;

namespace com.mivenia.framework.common.ui.Tests
{
    /// <summary>
    /// The tests that open forms run one after another.
    /// </summary>
    [CollectionDefinition("Forms", DisableParallelization = true)]
    public class FormsCollection
    {
    }
}
