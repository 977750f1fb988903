/*
 * Checks the ad script's printed log and the inspector button drawer. The ad tests set up a
 * GoogleMobileAdsScript through Ads and compare the text captured by Output with the expected
 * sequence of load, show and event lines. The drawer tests mark a field of a small MonoBehaviour
 * with InspectorButtonAttribute, place a click through GUI.click and count how often the named
 * method ran.
 */
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEditor;
using UnityEngine;
using Xunit;

public class AdsAndEditorTests : EngineTest
{
    /// <summary>
    /// The banner type and unit ids chosen here reappear in the asserted log lines, for example
    /// banner 300x250 banner-unit.
    /// </summary>
    GoogleMobileAdsScript Ads()
    {
        GoogleMobileAdsScript ads = Add<GoogleMobileAdsScript>("Ads");
        ads.bannerAdType = GoogleMobileAdsScript.BannerAdType.Tablets_IAB_MRect_300x250;
        ads.bannerAdId = "banner-unit";
        ads.interstitialAdId = "interstitial-unit";
        return ads;
    }

    [Fact]
    public void StartRequestsTheBannerAndEachShowShowsAnInterstitial()
    {
        GoogleMobileAdsScript ads = Ads();
        string printed = Output(() =>
        {
            Engine.Load();
            ads.ShowInterstitial();
            ads.ShowInterstitial();
        });
        Assert.Contains("Ad: banner 300x250 banner-unit loaded\nHandleAdLoaded event received", printed);
        // Two show calls must give two full shown, opened and closed sequences; Regex.Matches
        // counts occurrences that do not overlap.
        Assert.Equal(2, Regex.Matches(printed, "Ad: interstitial interstitial-unit shown\nHandleInterstitialOpened event received\nHandleInterstitialClosed event received").Count);
    }

    [Fact]
    public void ShowWithNoInterstitialLoadedShowsNothingAndRequestsOne()
    {
        // Ads() runs when the method group is formed, before Output starts; with no Engine.Load no
        // interstitial has been loaded, so the show call is expected to request one instead of
        // showing.
        string printed = Output(Ads().ShowInterstitial);
        Assert.DoesNotContain("shown", printed);
        Assert.Contains("Ad: interstitial interstitial-unit loaded\nHandleInterstitialLoaded event received", printed);
    }

    /// <summary>
    /// The field's attribute names the private method Rebuild, and rebuilds counts how often it
    /// ran.
    /// </summary>
    class Machine : MonoBehaviour
    {
        [InspectorButton("Rebuild")]
        public bool RebuildButton;
        public int rebuilds;

        void Rebuild()
        {
            rebuilds++;
        }
    }

    // The editor draws the marked field in a 400 wide line and the user clicks its middle.
    static Machine Click(InspectorButtonAttribute marked)
    {
        Machine machine = Add<Machine>("Machine");
        InspectorButtonPropertyDrawer drawer = new InspectorButtonPropertyDrawer { attribute = marked };
        // (200, 10) lies inside Rect(0, 0, 400, 20) because 0 <= 200 < 400 and 0 <= 10 < 20, so
        // the drawn button reports the click.
        GUI.click = new Vector2(200, 10);
        drawer.OnGUI(new Rect(0, 0, 400, 20), new SerializedProperty { serializedObject = new SerializedObject(machine) }, new GUIContent { text = "Rebuild Button" });
        return machine;
    }

    [Fact]
    public void ClickingTheDrawnButtonRunsTheNamedMethod()
    {
        // The attribute is read from the field by reflection and handed to the drawer.
        Assert.Equal(1, Click(typeof(Machine).GetField("RebuildButton").GetCustomAttribute<InspectorButtonAttribute>()).rebuilds);
    }

    [Fact]
    public void AMissingMethodWarnsAndRunsNothing()
    {
        // Assigned inside the lambda so the machine can still be checked after Output returns.
        Machine machine = null;
        string printed = Output(() => machine = Click(new InspectorButtonAttribute("Missing")));
        Assert.Contains("Warning: InspectorButton: no method Missing", printed);
        Assert.Equal(0, machine.rebuilds);
    }
}
