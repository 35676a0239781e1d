/*
 * ArrayList of XMLNode used as a stack: Push appends and returns the new count, and Pop removes
 * and returns the last item.
 */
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
        // Throws on an empty list.
        XMLNode item = (XMLNode)this[Count - 1];
        this.RemoveAt(Count - 1);

        return item;
    }

    public int Push(XMLNode item)
    {
        Add(item);

        return Count;
    }
}
