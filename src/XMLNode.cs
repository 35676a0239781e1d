/*
 * Hashtable node read through paths split on '>'. GetObject looks up each name segment as a key.
 * When the value is an ArrayList, the next segment is parsed as an integer index into that list.
 * For example, "a>0>b" reads this["a"], takes its item 0, then that node's "b". The typed getters
 * cast with as, so a value of another type comes back as null.
 */
using System;
using System.Collections;

public class XMLNode : Hashtable
{
    public XMLNode()
        : base()
    { 
    }
    
    public XMLNodeList GetNodeList(string path)
    {
        return GetObject(path) as XMLNodeList;
    }

    public XMLNode GetNode(string path)
    {
        return GetObject(path) as XMLNode;
    }
 
    public string GetValue(string path)
    {
        return GetObject(path) as string;
    }

    private object GetObject(string path)
    {
        string[] items = path.Split('>');
        XMLNode node = this;
        XMLNodeList nodeList = null;
        bool isList = false;
        object value;

        for (int i = 0; i < items.Length; i++)
        {
            if (isList)
            {
                // на прошлом шаге получили коллекцию
                node = (XMLNode)nodeList[Int32.Parse(items[i])];
                isList = false;
            }
            else
            {
                value = node[items[i]];

                // The value must actually be an XMLNodeList, or the cast on the next line throws.
                if (value is ArrayList)
                { 
                    //новый шаг пути указывает на коллекцию
                    nodeList = (XMLNodeList)value;
                    isList = true;
                }
                else
                {
                    // Any value that is not a list, null from a missing key included, ends the
                    // walk here, whatever segments remain.
                    return value;
                }
            }
        }

        // A path ending on a list name returns the list itself; a path ending on an index returns
        // that node.
        if (isList)
            return nodeList;
        else
            return node;
    }
}
