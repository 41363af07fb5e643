// The program starts: the page is asked for the mode, the categories and the company name; the camera idles, then roams.
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
    [Fact]
    public void Start_CallsThePageAndIdlesThenRoams()
    {
        Run("frames 3");
        // Refresh asks for only the first two of these again, so the company name is requested
        // once, at start.
        Assert.Equal(new[] { "uerType(1)", "GetShowUIType()", "GetCompanyName(7)" }, Calls());
        Assert.Equal("CameraStateIdle", State());
        Vector3 start = Camera.main.transform.position;
        // Idle must outlast 5.5 s, and roaming must have begun within 6.5 s.
        Run("wait 5.5");
        Assert.Equal("CameraStateIdle", State());
        Run("wait 1");
        Assert.Equal("CameraStateRoaming", State());
        Run("wait 1");
        Assert.NotEqual(start, Camera.main.transform.position);
        NoErrors();
    }

    static string State()
    {
        return Camera.main.GetComponent<CameraStateManager>().currentState.GetType().Name;
    }
}
