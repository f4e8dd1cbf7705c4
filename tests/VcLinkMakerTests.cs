/*
 * Tests for the link-building form and for LinkBuilder. Each form test uses Open to fill the ftl,
 * url and txtimg boxes and then clicks a button. It then checks the exact markup in the answer
 * box, checks that the clipboard holds that same text, and checks the messages gathered during the
 * click. One test calls LinkBuilder.make directly, without the form.
 */
using System.Windows.Forms;
using vc_link_maker;
using Xunit;

public class VcLinkMakerTests
{
    const string Ftl = "<a href=\"http://ck.example/referral?sid=1&pid=2\" target=\"_blank\" ><img src=\"http://ad.example/gifbanner?sid=1&pid=2\" border=\"0\">link</a>";
    const string Url = "http://shop.example/item?id=5";
    /// <summary>
    /// Expected start of every built link: Ftl's href with vc_url appended. The target URL is
    /// percent-encoded with lowercase hex, and even its dots become %2e.
    /// </summary>
    const string Head = "<a href=\"http://ck.example/referral?sid=1&pid=2&vc_url=http%3a%2f%2fshop%2eexample%2fitem%3fid%3d5";
    /// <summary>
    /// The img tag from Ftl, which every result is expected to carry unchanged.
    /// </summary>
    const string Beacon = "<img src=\"http://ad.example/gifbanner?sid=1&pid=2\" border=\"0\">";

    /// <summary>
    /// Returns the form still open, so each test must dispose it with using.
    /// </summary>
    static Winform Open(string ftl, string url, string txtimg)
    {
        var form = new Winform();
        form.Show();
        Ui.Find<TextBox>(form, "ftl").Text = ftl;
        Ui.Find<TextBox>(form, "url").Text = url;
        Ui.Find<TextBox>(form, "txtimg").Text = txtimg;
        return form;
    }

    static string Answer(Form form) { return Ui.Find<TextBox>(form, "answer").Text; }

    [Fact]
    public void TextLinkFillsTheAnswerAndTheClipboard()
    {
        using (var form = Open(Ftl, Url, "商品"))
        {
            var said = Ui.Messages(() => Ui.Click(form, "txtlink_btn"));
            Assert.Equal(Head + "\" target=\"_blank\" >" + Beacon + "商品</a>", Answer(form));
            Assert.Equal(Answer(form), Clipboard.GetText());
            Assert.Equal(new[] { "クリップボードにコピーしました。" }, said);

            // Checks the encoding of %, space, &, + and #. They are expected as %25, %20 (not +),
            // %26, %2b and %23, and the path's slash as %2f.
            Ui.Find<TextBox>(form, "url").Text = "http://shop.example/search?q=50% off&x=a+b#top";
            Ui.Messages(() => Ui.Click(form, "txtlink_btn"));
            Assert.StartsWith("<a href=\"http://ck.example/referral?sid=1&pid=2&vc_url=http%3a%2f%2fshop%2eexample%2fsearch%3fq%3d50%25%20off%26x%3da%2bb%23top\" ", Answer(form));
        }
    }

    [Fact]
    public void ImageLinkPutsTheImageTagBeforeTheBeacon()
    {
        using (var form = Open(Ftl, Url, "http://img.example/a.jpg"))
        {
            var said = Ui.Messages(() => Ui.Click(form, "imglink_btn"));
            // For the image link, txtimg becomes an img tag with capitalised Border and Src
            // attributes. It sits ahead of the beacon, and no link text follows.
            Assert.Equal(Head + "\" target=\"_blank\" ><img Border=\"0\" Src=\"http://img.example/a.jpg\">" + Beacon + "</a>", Answer(form));
            Assert.Equal(Answer(form), Clipboard.GetText());
            Assert.Single(said);
        }
    }

    [Fact]
    public void StatusBarOptionPicksTheMouseOverScript()
    {
        using (var form = Open(Ftl, Url, "商品"))
        {
            Ui.Messages(() => Ui.Click(form, "txtlink_btn"));
            Assert.DoesNotContain("onMouseOver", Answer(form));

            // With rdo_url checked, the status script shows the raw, unencoded Url rather than the
            // vc_url form.
            Ui.Find<RadioButton>(form, "rdo_url").Checked = true;
            Ui.Messages(() => Ui.Click(form, "txtlink_btn"));
            Assert.StartsWith(Head + "\" onMouseOver=\"window.status='" + Url + "'; return true;\" onMouseOut=\"window.status=''\" target=\"_blank\" >", Answer(form));

            // With rdo_cmt checked, the status text comes from sts_cmt. This also holds for the
            // image button.
            Ui.Find<RadioButton>(form, "rdo_cmt").Checked = true;
            Ui.Find<TextBox>(form, "sts_cmt").Text = "おすすめ";
            Ui.Messages(() => Ui.Click(form, "imglink_btn"));
            Assert.Contains("window.status='おすすめ'; return true;", Answer(form));
        }
    }

    [Fact]
    public void EmptyFieldsGiveOneCautionAndBuildNothing()
    {
        using (var form = Open("", Url, ""))
        {
            var said = Ui.Messages(() => Ui.Click(form, "txtlink_btn"));
            // Both empty fields are reported together in one caution, and nothing is written to
            // the answer.
            Assert.Equal(new[] { "※[自由テキストリンク][文字or画像URL]が入力されていません。" }, said);
            Assert.Equal("", Answer(form));
        }
    }

    [Fact]
    public void FreeTextLinkWithoutQuotesAndTagsGivesTheErrorText()
    {
        const string error = "作成失敗(※自由テキストリンクが正常か確認して下さい)";
        var builder = new LinkBuilder();
        Assert.Equal(error, builder.make(LinkBuilder.txtlink, "no quotes or tags here", Url, "商品", ""));
        // An anchor that has quotes but no following img tag still fails.
        Assert.Equal(error, builder.make(LinkBuilder.txtlink, "<a href=\"http://ck.example/\" target=\"_blank\">", Url, "商品", ""));
        // Via the form, an ftl with only one quote puts the same error text in the answer box.
        using (var form = Open("<a href=\"only one quote>", Url, "商品"))
        {
            Ui.Messages(() => Ui.Click(form, "imglink_btn"));
            Assert.Equal(error, Answer(form));
        }
    }

    [Fact]
    public void CommentBoxIsEnabledOnlyWithTheCommentOption()
    {
        using (var form = Open("", "", ""))
        {
            var comment = Ui.Find<TextBox>(form, "sts_cmt");
            // The comment box starts disabled. It tracks rdo_cmt both ways.
            Assert.False(comment.Enabled);
            Ui.Find<RadioButton>(form, "rdo_cmt").Checked = true;
            Assert.True(comment.Enabled);
            Ui.Find<RadioButton>(form, "rdo_url").Checked = true;
            Assert.False(comment.Enabled);
        }
    }
}
