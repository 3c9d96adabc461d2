using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Flee.PublicTypes;

namespace RagDoram
{
    /// <summary>
    /// Flee 로 스킬 공식을 계산한다 (변수는 이름과 double 값, 함수는 Math 의 abs, ceiling, truncate, round, max, min, pow, sqrt)
    /// int, pow 도 변수 이름으로 쓸 수 있다 (pow(x,y) 는 함수). 문법이 틀린 공식은 ExpressionCompileException 을 던진다
    /// </summary>
    public class FleeWrapHelper
    {
        public T ExecuteCalcFormula<T>(string formula, ObservableCollection<KeyValuePair<string, double>> variables)
        {
            var context = new ExpressionContext();
            context.Imports.AddType(typeof(Math));
            // 정수 나눗셈이 되지 않도록 숫자는 모두 double 로 다룬다
            context.Options.IntegersAsDoubles = true;
            foreach (var variable in variables)
                context.Variables[variable.Key] = variable.Value;
            return context.CompileGeneric<T>(formula).Evaluate();
        }
    }
}
