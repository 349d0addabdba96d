/*
 * Declares small ID-and-text classes that act as option items for the document designer's
 * drop-down lists. Each class pairs an integer key with display text, and the font-size item also
 * carries an integer base size.
 */
namespace mibetix.DocDesigner.DocDesignerPages.DetailsPages;


#region Drop-down items
public class greetingPre
{
    public int ID { get; set; }
    public string Text { get; set; }
}
public class greetingSuf
{
    public int ID { get; set; }
    public string Text { get; set; }
}
public class placeSet
{
    public int ID { get; set; }
    public string Text { get; set; }
}
public class actGroupTypes
{
    public int ID { get; set; }
    public string Text { get; set; }
}
public class templateTypes
{
    public int ID { get; set; }
    public string Text { get; set; }
}
public class fonts
{
    public int ID { get; set; }
    public string Text { get; set; }
}
public class fontSizes
{
    public int ID { get; set; }
    public string Text { get; set; }
    public int baseSize { get; set; }
}

#endregion
