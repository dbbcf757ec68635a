/*
 * Pairs a slot type with an optional id; record equality compares both values.
 */
using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace PrideZa.CssData.Shapes;

public sealed record MaterialSlot(MaterialSlotType Type, int? Id);
