using System;

namespace QuavaVan {
  public class AdifCnty {
    public static string StringToDb(string value, int dxcc) {
      switch((DxccEntity)dxcc) {
        case DxccEntity.Alaska:
        case DxccEntity.Hawaii:
        case DxccEntity.Usa: {
          // For US entities only the part after the first comma is stored, e.g. "MA,Middlesex"
          // becomes "Middlesex". Without a comma, the value is kept as is.
          int comma = value.IndexOf(',');
          return comma >= 0 ? value.Substring(comma + 1, value.Length - comma - 1).Trim() : value;
        }
        default:
          return value;
      }
    }

    public static string DbToString(string value, int dxcc, string state) {
      switch((DxccEntity)dxcc) {
        case DxccEntity.Alaska:
        case DxccEntity.Hawaii:
        case DxccEntity.Usa: {
          string name = UsaStates.GetStateName(state);
          // If the given state is not recognised, it is treated as a full state name and its
          // abbreviation is looked up instead.
          if(name.Length == 0) state = UsaStates.GetStateAbbreviation(state);
          // An empty county or state gives an empty result rather than a lone comma.
          if(value.Length <= 0 || state.Length <= 0) value = string.Empty;
          else value = string.Format("{0},{1}", state, value);
        }
        break;
      }
      return value;
    }
  }
}
