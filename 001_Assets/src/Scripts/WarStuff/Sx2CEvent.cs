global using Sx2CEvent = global::SToCEventCode;
