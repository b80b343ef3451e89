using UnityEngine;
using Xunit;

public class PanelDesignerTests : Job
{
    QuarolinPanelManager Product => Find<QuarolinPanelManager>("Panel Manager");

    [Fact]
    public void P10_price_is_the_panel_plus_its_parts_in_the_chosen_currency()
    {
        PlayerPrefs.SetString("CURRENCY", "PLN");
        Open("PanelEditor");
        Assert.Equal("580.00 zł", TextOf("Price"));
        Product.AddElementGUI(BaseElement.INTERCOM_ANALOG);
        Engine.Run(0.5f);
        // 70 x 40 cm of stainless steel at 0.1 a cm², on 300, and an intercom at 500 + 120 a unifon
        Assert.Equal("1200.00 zł", TextOf("Price"));
    }
}
