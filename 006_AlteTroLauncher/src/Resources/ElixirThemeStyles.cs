/*
 * Builds the launcher's Avalonia visual theme in code and appends it to a Styles collection,
 * covering text, bordered panels, buttons, text boxes, progress bars and scroll bars. Populate
 * adds one style per selector, each made by Build from a selector lambda and a list of setters.
 * Most values go through Resource, which binds the property to a named resource looked up at
 * runtime, so those keys must be defined somewhere the styled controls can reach. In Avalonia,
 * when several matching styles set the same property, the one added later wins, so each base style
 * is added before its class and state variants and reordering the calls changes the result.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Documents;
using Avalonia.Controls.Presenters;
using Avalonia.Controls.Primitives;
using Avalonia.Layout;
using Avalonia.Markup.Xaml.MarkupExtensions;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Avalonia.Styling;

namespace AlteTro.Launcher.Resources
{
    public partial class ElixirThemeStyles
    {
        /// <summary>
        /// Appends to the given collection without clearing it, so calling it twice adds every
        /// style a second time.
        /// </summary>
        public static void Populate(IServiceProvider serviceProvider, Styles styles)
        {
            // Text
            styles.Add(Build(x => x.OfType<TextBlock>(),
                Resource(TextBlock.ForegroundProperty, "LrTextPrimary"),
                Resource(TextBlock.FontSizeProperty, "LrTextXs")));

            // Added after the plain TextBlock style, so a Title block takes this font size and
            // colour instead of the base ones while keeping any base setter not repeated here.
            styles.Add(Build(x => x.OfType<TextBlock>().Class("Title"),
                Resource(TextBlock.FontFamilyProperty, "LrFontDisplay"),
                Resource(TextBlock.FontSizeProperty, "LrTextXl"),
                Resource(TextBlock.ForegroundProperty, "LrGold")));

            styles.Add(Build(x => x.OfType<TextBlock>().Class("SectionHeader"),
                Resource(TextBlock.FontSizeProperty, "LrText2Xs"),
                Resource(TextBlock.ForegroundProperty, "LrTextMuted"),
                new Setter(TextBlock.FontWeightProperty, FontWeight.SemiBold),
                new Setter(TextBlock.LetterSpacingProperty, 1.6)));

            styles.Add(Build(x => x.OfType<TextBlock>().Class("Meta"),
                Resource(TextBlock.FontSizeProperty, "LrText2Xs"),
                Resource(TextBlock.ForegroundProperty, "LrTextSecondary")));

            styles.Add(Build(x => x.OfType<TextBlock>().Class("Muted"),
                Resource(TextBlock.FontSizeProperty, "LrText2Xs"),
                Resource(TextBlock.ForegroundProperty, "LrTextMuted")));

            // Borders
            styles.Add(Build(x => x.OfType<Border>().Class("Panel"),
                Resource(Border.BackgroundProperty, "LrPanelFill"),
                Resource(Border.BorderBrushProperty, "LrGoldDeep"),
                new Setter(Border.BorderThicknessProperty, new Thickness(1, 1, 1, 1)),
                Resource(Border.CornerRadiusProperty, "LrRadiusMd")));

            // Matches only a Border carrying both Panel and Floating; it also matches the plain
            // Panel style above, so the background comes from there and only the brush, thickness,
            // radius and shadow are replaced. The shadow string gives x and y offset, blur, spread
            // and colour, here offset 0,6 with blur 28.
            styles.Add(Build(x => x.OfType<Border>().Class("Panel").Class("Floating"),
                Resource(Border.BorderBrushProperty, "LrGoldRail"),
                new Setter(Border.BorderThicknessProperty, new Thickness(2, 2, 2, 2)),
                Resource(Border.CornerRadiusProperty, "LrRadiusLg"),
                new Setter(Border.BoxShadowProperty, BoxShadows.Parse("0 6 28 0 #9E000000"))));

            // Padding is zero so a ModalHeader placed inside can run to the modal's edges.
            styles.Add(Build(x => x.OfType<Border>().Class("Modal"),
                Resource(Border.BackgroundProperty, "LrSurfaceRaised"),
                Resource(Border.BorderBrushProperty, "LrGoldRail"),
                new Setter(Border.BorderThicknessProperty, new Thickness(2, 2, 2, 2)),
                Resource(Border.CornerRadiusProperty, "LrRadiusLg"),
                new Setter(Decorator.PaddingProperty, new Thickness(0, 0, 0, 0)),
                new Setter(Border.BoxShadowProperty, BoxShadows.Parse("0 7 20 0 #8C000000"))));

            // Only the top corners are rounded and only the bottom edge is drawn, so the header
            // fits the rounded top of a modal and a one-pixel line separates it from the body.
            styles.Add(Build(x => x.OfType<Border>().Class("ModalHeader"),
                Resource(Border.BackgroundProperty, "LrSurfaceSunken"),
                Resource(Border.BorderBrushProperty, "LrGoldDeep"),
                new Setter(Border.BorderThicknessProperty, new Thickness(0, 0, 0, 1)),
                new Setter(Border.CornerRadiusProperty, new CornerRadius(4, 4, 0, 0)),
                new Setter(Decorator.PaddingProperty, new Thickness(20, 12, 20, 12))));

            // Child() limits this to TextBlocks that are direct children of the header border, so
            // text nested deeper inside it is not restyled.
            styles.Add(Build(x => x.OfType<Border>().Class("ModalHeader").Child().OfType<TextBlock>(),
                Resource(TextBlock.FontFamilyProperty, "LrFontDisplay"),
                Resource(TextBlock.FontSizeProperty, "LrTextLg"),
                Resource(TextBlock.ForegroundProperty, "LrGold")));

            styles.Add(Build(x => x.OfType<Border>().Class("Well"),
                Resource(Border.BackgroundProperty, "LrWellFill"),
                Resource(Border.BorderBrushProperty, "LrGoldDeep"),
                new Setter(Border.BorderThicknessProperty, new Thickness(1, 1, 1, 1)),
                Resource(Border.CornerRadiusProperty, "LrRadiusMd")));

            styles.Add(Build(x => x.OfType<Border>().Class("Badge"),
                Resource(Border.BackgroundProperty, "LrSurfaceSunken"),
                Resource(Border.BorderBrushProperty, "LrGoldDeep"),
                new Setter(Border.BorderThicknessProperty, new Thickness(1, 1, 1, 1)),
                Resource(Border.CornerRadiusProperty, "LrRadiusXs"),
                new Setter(Decorator.PaddingProperty, new Thickness(9, 2, 9, 2))));

            // Same direct-child rule as the modal header: only a TextBlock placed straight inside
            // a Badge gets the small muted text.
            styles.Add(Build(x => x.OfType<Border>().Class("Badge").Child().OfType<TextBlock>(),
                Resource(TextBlock.FontSizeProperty, "LrText2Xs"),
                Resource(TextBlock.ForegroundProperty, "LrTextMuted")));

            // Sets padding only; brushes and borders come from whatever other classes the Border
            // carries.
            styles.Add(Build(x => x.OfType<Border>().Class("StatusPanel"),
                new Setter(Decorator.PaddingProperty, new Thickness(10, 6, 10, 6))));

            // Buttons
            styles.Add(Build(x => x.OfType<Button>(),
                new Setter(TemplatedControl.BackgroundProperty, Transparent()),
                Resource(TemplatedControl.BorderBrushProperty, "LrGoldDeep"),
                new Setter(TemplatedControl.BorderThicknessProperty, new Thickness(1, 1, 1, 1)),
                Resource(TemplatedControl.CornerRadiusProperty, "LrRadiusMd"),
                Resource(TemplatedControl.ForegroundProperty, "LrTextPrimary"),
                Resource(TemplatedControl.FontSizeProperty, "LrTextXs"),
                new Setter(TemplatedControl.PaddingProperty, new Thickness(18, 8, 18, 8)),
                new Setter(ContentControl.HorizontalContentAlignmentProperty, HorizontalAlignment.Center),
                new Setter(ContentControl.VerticalContentAlignmentProperty, VerticalAlignment.Center)));

            // State styles target the template part named PART_ContentPresenter rather than the
            // Button, so they only take effect if the button's template contains a
            // ContentPresenter with that name. TextElement.Foreground is set on the presenter so
            // the text drawn inside it picks up the colour.
            styles.Add(Build(x => x.OfType<Button>().Class(":pointerover").Template().OfType<ContentPresenter>().Name("PART_ContentPresenter"),
                Resource(ContentPresenter.BackgroundProperty, "LrSurfaceOverlay"),
                Resource(ContentPresenter.BorderBrushProperty, "LrGoldRail"),
                Resource(TextElement.ForegroundProperty, "LrTextHoverInk")));

            // A pressed button is usually also under the pointer, and because this style comes
            // after the hover style its background and ink win; the hover border brush still
            // applies since this style does not set one.
            styles.Add(Build(x => x.OfType<Button>().Class(":pressed").Template().OfType<ContentPresenter>().Name("PART_ContentPresenter"),
                Resource(ContentPresenter.BackgroundProperty, "LrFillButtonPress"),
                Resource(TextElement.ForegroundProperty, "LrTextPressInk")));

            // Matches only focus shown through keyboard navigation, not a mouse click, and doubles
            // the border width to 2.
            styles.Add(Build(x => x.OfType<Button>().Class(":focus-visible").Template().OfType<ContentPresenter>().Name("PART_ContentPresenter"),
                Resource(ContentPresenter.BorderBrushProperty, "LrGoldFocus"),
                new Setter(ContentPresenter.BorderThicknessProperty, new Thickness(2, 2, 2, 2))));

            // Opacity goes on the presenter, not the Button, so only the templated content is
            // dimmed.
            styles.Add(Build(x => x.OfType<Button>().Class(":disabled").Template().OfType<ContentPresenter>().Name("PART_ContentPresenter"),
                Resource(TextElement.ForegroundProperty, "LrTextDisabled"),
                new Setter(Visual.OpacityProperty, 0.7)));

            // Horizontal padding is zero, so the width comes from the layout or the content rather
            // than from padding.
            styles.Add(Build(x => x.OfType<Button>().Class("Primary"),
                Resource(TemplatedControl.BackgroundProperty, "LrFillButton"),
                Resource(TemplatedControl.BorderBrushProperty, "LrGoldRail"),
                new Setter(TemplatedControl.BorderThicknessProperty, new Thickness(2, 2, 2, 2)),
                Resource(TemplatedControl.ForegroundProperty, "LrGold"),
                Resource(TemplatedControl.FontFamilyProperty, "LrFontDisplay"),
                Resource(TemplatedControl.FontSizeProperty, "LrText2Xl"),
                new Setter(TemplatedControl.LetterSpacingProperty, 1.8),
                new Setter(TemplatedControl.PaddingProperty, new Thickness(0, 14, 0, 14))));

            // Added after the generic hover style, so a Primary button swaps in its own hover fill
            // and ink while the generic hover border brush still applies.
            styles.Add(Build(x => x.OfType<Button>().Class("Primary").Class(":pointerover").Template().OfType<ContentPresenter>().Name("PART_ContentPresenter"),
                Resource(ContentPresenter.BackgroundProperty, "LrFillButtonHover"),
                Resource(TextElement.ForegroundProperty, "LrTextHoverInk")));

            // Margin (0,1,0,-1) moves the presenter one unit down while pressed; the +1 top and -1
            // bottom cancel, so the space it takes up stays the same.
            styles.Add(Build(x => x.OfType<Button>().Class("Primary").Class(":pressed").Template().OfType<ContentPresenter>().Name("PART_ContentPresenter"),
                Resource(ContentPresenter.BackgroundProperty, "LrFillButtonPress"),
                Resource(TextElement.ForegroundProperty, "LrTextPressInk"),
                new Setter(Layoutable.MarginProperty, new Thickness(0, 1, 0, -1))));

            // With zero border thickness and transparent fill, only the text shows.
            styles.Add(Build(x => x.OfType<Button>().Class("Link"),
                new Setter(TemplatedControl.BackgroundProperty, Transparent()),
                new Setter(TemplatedControl.BorderThicknessProperty, new Thickness(0, 0, 0, 0)),
                new Setter(TemplatedControl.PaddingProperty, new Thickness(2, 2, 2, 2)),
                Resource(TemplatedControl.ForegroundProperty, "LrTextMuted"),
                Resource(TemplatedControl.FontSizeProperty, "LrText2Xs")));

            // Resets the hover background to transparent to undo the overlay fill that the generic
            // hover style sets on every button.
            styles.Add(Build(x => x.OfType<Button>().Class("Link").Class(":pointerover").Template().OfType<ContentPresenter>().Name("PART_ContentPresenter"),
                new Setter(ContentPresenter.BackgroundProperty, Transparent()),
                Resource(TextElement.ForegroundProperty, "LrGoldFocus")));

            // Comes after Primary, so a button with both classes takes this padding and font size
            // over Primary's.
            styles.Add(Build(x => x.OfType<Button>().Class("Small"),
                new Setter(TemplatedControl.PaddingProperty, new Thickness(12, 5, 12, 5)),
                Resource(TemplatedControl.FontSizeProperty, "LrText2Xs")));

            // Only the bottom edge is 2 thick, and its brush stays transparent until Selected sets
            // a colour, so the underline shows only on the selected tab. The right margin of 26
            // spaces neighbouring tabs.
            styles.Add(Build(x => x.OfType<Button>().Class("Tab"),
                new Setter(TemplatedControl.BackgroundProperty, Transparent()),
                new Setter(TemplatedControl.BorderThicknessProperty, new Thickness(0, 0, 0, 2)),
                new Setter(TemplatedControl.BorderBrushProperty, Transparent()),
                new Setter(TemplatedControl.CornerRadiusProperty, new CornerRadius(0, 0, 0, 0)),
                new Setter(TemplatedControl.PaddingProperty, new Thickness(2, 8, 2, 8)),
                new Setter(Layoutable.MarginProperty, new Thickness(0, 0, 26, 0)),
                Resource(TemplatedControl.FontFamilyProperty, "LrFontDisplay"),
                Resource(TemplatedControl.FontSizeProperty, "LrText2Xs"),
                new Setter(TemplatedControl.LetterSpacingProperty, 1.4),
                Resource(TemplatedControl.ForegroundProperty, "LrTextSecondary")));

            // Keeps the hover background transparent for tabs, replacing the generic overlay fill,
            // and changes only the text ink.
            styles.Add(Build(x => x.OfType<Button>().Class("Tab").Class(":pointerover").Template().OfType<ContentPresenter>().Name("PART_ContentPresenter"),
                new Setter(ContentPresenter.BackgroundProperty, Transparent()),
                Resource(TextElement.ForegroundProperty, "LrTextHoverInk")));

            // Colours the underline through BorderBrush and the button's text colour.
            styles.Add(Build(x => x.OfType<Button>().Class("Tab").Class("Selected"),
                Resource(TemplatedControl.ForegroundProperty, "LrGold"),
                Resource(TemplatedControl.BorderBrushProperty, "LrGoldBright")));

            // Needed because the hover styles set ink on the presenter itself, which would
            // override the button's Foreground; added after them, this keeps a hovered selected
            // tab gold.
            styles.Add(Build(x => x.OfType<Button>().Class("Tab").Class("Selected").Template().OfType<ContentPresenter>().Name("PART_ContentPresenter"),
                Resource(TextElement.ForegroundProperty, "LrGold")));

            // Text input
            styles.Add(Build(x => x.OfType<TextBox>(),
                Resource(TemplatedControl.BackgroundProperty, "LrSurfaceAbyss"),
                Resource(TemplatedControl.BorderBrushProperty, "LrGoldDeep"),
                new Setter(TemplatedControl.BorderThicknessProperty, new Thickness(1, 1, 1, 1)),
                Resource(TemplatedControl.CornerRadiusProperty, "LrRadiusXs"),
                Resource(TemplatedControl.ForegroundProperty, "LrTextPrimary"),
                Resource(TextBox.CaretBrushProperty, "LrGold"),
                Resource(TextBox.SelectionBrushProperty, "LrSelectedWash"),
                Resource(TemplatedControl.FontSizeProperty, "LrTextXs"),
                new Setter(TemplatedControl.PaddingProperty, new Thickness(10, 6, 10, 6)),
                Resource(TextBox.PlaceholderForegroundProperty, "LrTextDisabled")));

            // Background is set again to the normal fill so hovering changes only the border
            // colour.
            styles.Add(Build(x => x.OfType<TextBox>().Class(":pointerover").Template().OfType<Border>().Name("PART_BorderElement"),
                Resource(Border.BackgroundProperty, "LrSurfaceAbyss"),
                Resource(Border.BorderBrushProperty, "LrGoldRail")));

            // Comes after the hover style, so a focused box under the pointer shows the focus
            // brush and the 2-wide border.
            styles.Add(Build(x => x.OfType<TextBox>().Class(":focus").Template().OfType<Border>().Name("PART_BorderElement"),
                Resource(Border.BackgroundProperty, "LrSurfaceAbyss"),
                Resource(Border.BorderBrushProperty, "LrGoldFocus"),
                new Setter(Border.BorderThicknessProperty, new Thickness(2, 2, 2, 2))));

            // Progress
            styles.Add(Build(x => x.OfType<ProgressBar>(),
                Resource(TemplatedControl.BackgroundProperty, "LrSurfaceSunken"),
                Resource(TemplatedControl.ForegroundProperty, "LrAccentOrange"),
                Resource(TemplatedControl.BorderBrushProperty, "LrGoldDeep"),
                new Setter(TemplatedControl.BorderThicknessProperty, new Thickness(1, 1, 1, 1)),
                Resource(TemplatedControl.CornerRadiusProperty, "LrRadiusXs")));

            // Only the bar colour changes when Complete is added; track and border keep the base
            // ProgressBar values.
            styles.Add(Build(x => x.OfType<ProgressBar>().Class("Complete"),
                Resource(TemplatedControl.ForegroundProperty, "LrSuccess")));

            // Scrollbars
            styles.Add(Build(x => x.OfType<ScrollBar>().Template().OfType<Thumb>(),
                Resource(TemplatedControl.BackgroundProperty, "LrGoldDeep")));

            // Matches any Thumb in the template of a ScrollBar under the pointer, brightening it
            // from the base LrGoldDeep.
            styles.Add(Build(x => x.OfType<ScrollBar>().Class(":pointerover").Template().OfType<Thumb>(),
                Resource(TemplatedControl.BackgroundProperty, "LrGoldRail")));
        }

        /// <summary>
        /// Passes null to the lambda so its first call, such as OfType, starts a new selector chain
        /// with no parent. Setters are added in the order given, so if two set the same property
        /// the later one is the one kept.
        /// </summary>
        private static Style Build(Func<Selector, Selector> selector, params SetterBase[] setters)
        {
            Style style = new Style { Selector = selector(null) };
            foreach (SetterBase setter in setters)
            {
                style.Add(setter);
            }
            return style;
        }

        /// <summary>
        /// Wraps the key in a DynamicResourceExtension instead of reading a value now, so the
        /// property follows the resource if it is later replaced, for example when resource
        /// dictionaries are swapped.
        /// </summary>
        private static Setter Resource(AvaloniaProperty property, string key)
        {
            return new Setter(property, new DynamicResourceExtension(key));
        }

        /// <summary>
        /// 0x00FFFFFF is ARGB with an alpha of zero, so the brush draws nothing. A new brush is
        /// made on each call.
        /// </summary>
        private static ImmutableSolidColorBrush Transparent()
        {
            return new ImmutableSolidColorBrush(0x00FFFFFFu);
        }
    }
}
