/*
 * Renders a fixed-size Syncfusion carousel of images taken from the imageURLs list, with
 * navigation buttons hidden and autoplay off. The list starts empty, so the first render produces
 * a carousel with no slides. After that render, OnAfterRender fills in four image paths and asks
 * for a second render, which builds one slide per path.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Navigations;


namespace mibetix.NorsaVan.Pages;

public class Caro : ComponentBase
{
    /// <summary>
    /// Slide sources in display order; each entry becomes one CarouselItem holding an img with this
    /// value as its src.
    /// </summary>
    public List<string> imageURLs { get; set; } = new List<string>();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "control-section default-carousel-section");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "col-lg-12 content-wrapper");
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "carousel-sample");
        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "row mt-3");

        builder.OpenComponent<SfCarousel>(8);
        builder.AddComponentParameter(9, "CssClass", "default-carousel e-carousel-slide-animation");
        builder.AddComponentParameter(10, "Width", "300px");
        builder.AddComponentParameter(11, "Height", "285px");
        builder.AddComponentParameter(12, "ButtonsVisibility", CarouselButtonVisibility.Hidden);
        builder.AddComponentParameter(13, "AutoPlay", false);
        // The fragment is rebuilt on every render from the current list, so slides added later
        // appear once StateHasChanged runs; an empty list yields a carousel with no items.
        builder.AddAttribute(14, "ChildContent", (RenderFragment)(carouselBuilder =>
        {
            foreach (var img in imageURLs)
            {
                carouselBuilder.OpenComponent<CarouselItem>(15);
                carouselBuilder.AddAttribute(16, "ChildContent", (RenderFragment)(itemBuilder =>
                {
                    itemBuilder.OpenElement(17, "figure");
                    itemBuilder.AddAttribute(18, "class", "img-container");
                    itemBuilder.OpenElement(19, "img");
                    itemBuilder.AddAttribute(20, "src", img);
                    itemBuilder.AddAttribute(21, "alt", "Intro Image");
                    itemBuilder.AddAttribute(22, "style", "height:100%;width:100%;");
                    itemBuilder.CloseElement();
                    itemBuilder.CloseElement();
                }));
                carouselBuilder.CloseComponent();
            }
        }));
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // Emitted after all four wrapper divs close, so the style block sits beside the outer
        // section rather than inside it; it sets each indicator bar to 20px wide.
        builder.AddMarkupContent(23, "\n\n            ");
        builder.AddMarkupContent(24, "<style>\n\n    .e-carousel .e-carousel-indicators .e-indicator-bars .e-indicator-bar {\n        width: 20px;\n    }\n\n            </style>");
    }

    /// <summary>
    /// Runs after every render but adds the paths only when firstRender is true, so later renders
    /// do not append duplicates; StateHasChanged then triggers the render that shows the slides.
    /// </summary>
    protected override async void OnAfterRender(bool firstRender)
    {

        if (firstRender == true)
        {
            imageURLs.Add("../images/logincaro3.png");
            imageURLs.Add("../images/logincaro2.png");
            imageURLs.Add("../images/logincaro1.png");
            imageURLs.Add("../images/logincaro4.png");
            StateHasChanged();
        }

        base.OnAfterRender(firstRender);
    }

}
