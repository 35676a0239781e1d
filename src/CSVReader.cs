using System;
using System.Collections.Generic;
using UnityEngine;

/************************************************************************
 * class CSVReader - извлечение из исходного файла данных для подстановки
 * Класс разбивает текст из файла на нужные нам данные по разделителям.
 * Итоговый формат:
 * [[path0, translateString0], [path1, translateString1],])
 * все временные переменные берутся из статических данных экземпляра класса
 * основные процедуры: Исходный файл -> Парсинг по разделителям -> 
 ************************************************************************/

public class CSVReader {

    //данные из csv (результат парсинга)
    List<List<string>> _data = null;     //list[i] = line  //  [path, text]
    string _text = null;


    //результат обработки разбор по разделителям данных из файла
    //список из массива данных (1 - строка) - данные в листе
    public List<List<string>> data
    {
        get {
            return _data;
        }
    }
	
    //загрузка файла по имени и последующая обработка
    public CSVReader(string assetName)
    {
        TextAsset txtAsset = Resources.Load<TextAsset>(assetName);

        // A missing asset leaves data null.
        if (txtAsset != null)
        {
            this._text = txtAsset.text;
            this.init();
        }
    }

    //извлечение данных и разбиение на абзацы
    private void init()
    {
        //разделитель строк в файле
        string[] items = _text.Split(new Char[] { '\n' });

        _data = new List<List<string>>();

        for (int i = 0; i < items.Length; i++)
        {
            string[] cells = items[i].Split(new Char[] { '\t' });

            // Row i matches line i; a trailing newline yields a last row holding one empty cell.
            _data.Add(new List<string>());

            for (int j = 0; j < cells.Length; j++)
            {
                _data[i].Add(cells[j]);

                //remove end
                int offset;
                while ((offset = _data[i][j].LastIndexOf("\n")) >= 0)
                {
                    _data[i][j] = _data[i][j].Substring(0, offset);
                }
                // Cuts from the last \r to the end, which drops the trailing \r of CRLF lines; any
                // text after an inner \r is lost too.
                while ((offset = _data[i][j].LastIndexOf("\r")) >= 0)
                {
                    _data[i][j] = _data[i][j].Substring(0, offset);
                }
            }
        }

        // Escapes are expanded after splitting, so "a\tb" becomes a real tab inside one cell
        // without adding a column.
        for (int i = 0; i < _data.Count; i++)
        {
            for (int j = 0; j < _data[i].Count; j++)
            {
                _data[i][j] = _data[i][j].Replace("\\n", "\n");
                _data[i][j] = _data[i][j].Replace("\\t", "\t");
            }
        }
    }
}
