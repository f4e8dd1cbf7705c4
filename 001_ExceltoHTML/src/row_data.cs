namespace Excel_to_HTML
{
  /// <summary>
  /// 行属性ﾃﾞｰﾀ: the two lines of one pair inside &lt;rows_data&gt;.
  /// </summary>
  public class row_data
  {
    public string title;  //項目名
    public string bd;     //項目名出力の有無

    public row_data(string title, string bd)
    {
      this.title = title;
      this.bd = bd;
    }
  }//class row_data
}//namespace Excel_to_HTML
