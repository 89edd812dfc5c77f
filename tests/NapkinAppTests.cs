using Xunit;

// Windows Forms under Mono is one-threaded: no test runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class NapkinAppTests
{
    [Fact]
    public void OnInitBuildsAndShowsTheMainWindow()
    {
        Assert.True(new NapkinApp().OnInit());
    }
}
