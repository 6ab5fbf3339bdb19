global using CToGSEventCode = global::CToSEventCode;
