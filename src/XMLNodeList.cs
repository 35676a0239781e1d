using System.Collections;
using System.Collections.Generic;

public class XMLNodeList : ArrayList
{
    public XMLNodeList()
        : base()
    {
    }

    public XMLNode Pop()
    {
        XMLNode item = null;

        // Throws on an empty list; Remove drops the first matching reference, which is not always
        // the last.
        item = (XMLNode)this[Count - 1];
        this.Remove(item);

        return item;
    }

    public int Push(XMLNode item)
    {
        Add(item);

        // Returns the new count.
        return Count;
    }
}
