/*
 * Loads XML data from Unity Resources under Data/XML/ when the component wakes and turns its DATA
 * elements into DataTable entries. LoadXmlData parses a text asset into an XmlDocument and returns
 * the root element. LoadXML walks the root's children and, depending on the file name, converts
 * each DATA element with TalkData, GameTipData or EffectData. The GetAttributeBy helpers turn
 * attribute text into numbers and fall back to a default for missing attributes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
 
 
public class XMLParser : MonoBehaviour
{
    /// <summary>
    /// Resources.Load paths are relative to a Resources folder and carry no extension, so "Talk"
    /// loads Data/XML/Talk.
    /// </summary>
    static string basePath = "Data/XML/";

    void Awake()
    {
        // Files load in this order on each wake. Intro is parsed but yields no entries, and
        // GameTip is not loaded here.
        LoadXML("Talk");
        LoadXML("Intro");
        LoadXML("Effect");
    }

    void LoadXML(string _name)
    {
        XmlElement docEle = LoadXmlData(_name);

        if (docEle != null)
        {
            XmlNodeList xmlNodeList = docEle.ChildNodes;
            for (int i = 0; i < xmlNodeList.Count; i++)
            {
                XmlNode xmlNode = xmlNodeList[i];

                // Comment nodes are skipped and every other child is cast to XmlElement, so the
                // root may hold only elements and comments.
                if (xmlNode.NodeType == XmlNodeType.Comment)
                    continue;

                XmlElement element = (XmlElement)xmlNode;
                switch (element.Name)
                {
                    // Only DATA children are converted; other element names are ignored.
                    case "DATA":
                        {

                            switch (_name)
                            {

                                case "Talk": { DataTable.Instance.AddTalkTable(TalkData(element)); } break;

                                case "Intro":
                                    break;
                                case "GameTip": { DataTable.Instance.AddGameTipTable(GameTipData(element)); } break;

                                case "Effect":
                                    {
                                        DataTable.Instance.AddEffectData(EffectData(element));
                                    }
                                    break;
                            }
                        }
                        break;
                }
            }
        }
    }

    XmlElement LoadXmlData(string _name)
    {

        // The text asset's bytes are read through an XmlReader into a new XmlDocument.
        TextAsset textAsset = (TextAsset)Resources.Load(basePath + _name, typeof(TextAsset));

        MemoryStream stream = new MemoryStream(textAsset.bytes);
        XmlReader xmlReader = XmlReader.Create(stream);

        XmlDocument doc = new XmlDocument();
        doc.Load(xmlReader);

        XmlElement docEle = doc.DocumentElement;

        // A missing root logs an error and returns null, which LoadXML treats as nothing to load.
        if (docEle == null)
        {
            Debug.LogError("Xml Root Have Not");
            return null;
        }

        var nodes = docEle.ChildNodes;

        if (nodes == null)
        {
            Debug.LogError("No Nodes");
            return null;
        }
        return docEle;
    }

    /// <summary>
    /// GetAttribute returns an empty string for a missing attribute, which yields the default.
    /// Other text is parsed with Convert.ToInt32, so "12" gives 12 and non-numeric text throws
    /// FormatException.
    /// </summary>
    int GetAttributeByInt(string _name, int _iDefault = 0)
    {
        return (_name != null && _name != string.Empty && _name != string.Empty) ? Convert.ToInt32(_name) : _iDefault;
    }

    /// <summary>
    /// InvariantCulture makes "0.5" read as one half whatever the device locale. Empty text gives
    /// the default.
    /// </summary>
    float GetAttributeByFloat(string _name, float _fDefault = 0.0f)
    {
        return (_name != null && _name != string.Empty) ? Convert.ToSingle(_name, System.Globalization.CultureInfo.InvariantCulture) : _fDefault;
    }

    TalkData TalkData(XmlElement _element)
    {
        TalkData pData = new TalkData();

        // Type is required, because a missing or unknown name makes Enum.Parse throw.
        eTALKTYPE type = (eTALKTYPE)Enum.Parse(typeof(eTALKTYPE), _element.GetAttribute("Type"));

        pData.Iindex_ = GetAttributeByInt(_element.GetAttribute("Index"));
        pData.iName_ = GetAttributeByInt(_element.GetAttribute("Name"));
        pData.talkType_ = type;

        XmlNodeList xmlNodeList = _element.ChildNodes;
        for (int i = 0; i < xmlNodeList.Count; i++)
        {
            TalkInfo info = new TalkInfo();

            XmlNode xmlNode = xmlNodeList[i];
            if (xmlNode.NodeType == XmlNodeType.Comment)
                continue;
            XmlElement element = (XmlElement)xmlNode;

            switch (element.Name)
            {
                case "TALK":
                    {
                        // To and Send are set only when present; otherwise the TalkInfo keeps its
                        // initial values.
                        if (element.GetAttribute("To") != string.Empty)
                        {
                            info.iTo_ = GetAttributeByInt(element.GetAttribute("To"));
                        }
                        if (element.GetAttribute("Send") != string.Empty)
                        {
                            info.iSand_ = GetAttributeByInt(element.GetAttribute("Send"));
                        }
                        // The text comes from the attribute spelled Contens, and a missing
                        // attribute gives an empty string.
                        info.talk_ = element.GetAttribute("Contens");

                        pData.talkList_.Add(info);
                    }
                    break;
            }
        }
        return pData;
    }

    GameTipData GameTipData(XmlElement _element)
    {
        return new GameTipData()
        {
            Iindex_ = GetAttributeByInt(_element.GetAttribute("Index")),
            iName_ = GetAttributeByInt(_element.GetAttribute("Name")),
            desc_ = _element.GetAttribute("Desc"),
        };
    }

    EffectData EffectData(XmlElement _element)
    {
        EffectData pData = new EffectData();

        pData.ID_ = _element.GetAttribute("Id");
        pData.sfxID_ = _element.GetAttribute("sfx");

        float x = 0;
        float y = 0;
        float z = 0;

        // Each recognised child sets one part of the effect. A repeated child overwrites the
        // earlier value, and absent children leave the EffectData defaults.
        XmlNodeList xmlNodeList = _element.ChildNodes;
        for (int i = 0; i < xmlNodeList.Count; i++)
        {
            XmlNode xmlNode = xmlNodeList[i];
            if (xmlNode.NodeType == XmlNodeType.Comment)
                continue;
            XmlElement element = (XmlElement)xmlNode;

            switch (element.Name)
            {
                case "POS":
                    {
                        x = GetAttributeByFloat(element.GetAttribute("x"));
                        y = GetAttributeByFloat(element.GetAttribute("y"));
                        z = GetAttributeByFloat(element.GetAttribute("z"));
                        pData.vPos_ = new Vector3(x, y, z);
                    }
                    break;
                case "ROT":
                    {
                        x = GetAttributeByFloat(element.GetAttribute("x"));
                        y = GetAttributeByFloat(element.GetAttribute("y"));
                        z = GetAttributeByFloat(element.GetAttribute("z"));
                        pData.vRot_ = new Vector3(x, y, z);
                    }
                    break;
                case "SCALE":
                    {
                        // Scale axes default to 1, so <SCALE x="2"/> gives (2, 1, 1), while
                        // missing POS or ROT axes default to 0.
                        x = GetAttributeByFloat(element.GetAttribute("x"), 1);
                        y = GetAttributeByFloat(element.GetAttribute("y"), 1);
                        z = GetAttributeByFloat(element.GetAttribute("z"), 1);
                        pData.vScale_ = new Vector3(x, y, z);
                    }
                    break; 
                // PIVOT is accepted but changes nothing.
                case "PIVOT":
                    break;
                // Frame time defaults to 0.065 when t is empty or missing; a missing cnt leaves
                // iCount_ at 0.
                case "SPD": { pData.fTime_ = GetAttributeByFloat(element.GetAttribute("t"), 0.065f); } break;
                case "CNT": { pData.iCount_ = GetAttributeByInt(element.GetAttribute("cnt")); } break;
            }
        }

        return pData;
    }
}
